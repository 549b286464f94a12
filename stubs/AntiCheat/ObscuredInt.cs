// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredInt: a plain int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int m_Value;

        ObscuredInt(int value) { m_Value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.m_Value; }

        public override string ToString() { return m_Value.ToString(); }
    }
}
