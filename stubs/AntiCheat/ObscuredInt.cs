// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: the type only (the game aliases it and uses none of its members).
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt { }
}
