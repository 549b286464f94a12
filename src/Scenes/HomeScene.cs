using UnityEngine;

/// <summary>
/// The Home scene: the menu with its managers, panels and buttons, as the scene file holds them.
/// The shop, online, tournament and sharing parts are built by the partial methods of the files beside it.
/// </summary>
public static partial class HomeScene
{
    public static void Build()
    {
        Transform canvas = SceneTools.Obj("Canvas").transform;
        HomeManager home = SceneTools.Add<HomeManager>("HomeManager");

        BuildShop(canvas, home);
        BuildOnline(canvas, home);
        BuildTournament(canvas, home);
        BuildSharing(canvas, home);
    }

    static partial void BuildShop(Transform canvas, HomeManager home);
    static partial void BuildOnline(Transform canvas, HomeManager home);
    static partial void BuildTournament(Transform canvas, HomeManager home);
    static partial void BuildSharing(Transform canvas, HomeManager home);
}
