using UnityEngine;

/// <summary>
/// The Game scene: the field, the ball, both characters, the managers, the HUD and its panels, as the
/// scene file holds them. The skill, tournament and sharing parts are built by the partial methods of
/// the files beside it, once GamePlayUI exists.
/// </summary>
public static partial class GameScene
{
    public static void Build()
    {
        Transform canvas = SceneTools.Obj("Canvas").transform;
        GameController game = SceneTools.Add<GameController>("GameController");
        GamePlayUI ui = SceneTools.Add<GamePlayUI>("GamePlayUI", canvas);

        BuildSkills(canvas, game, ui);
        BuildTournament(canvas, game, ui);
        BuildSharing(canvas, game, ui);
    }

    static partial void BuildSkills(Transform canvas, GameController game, GamePlayUI ui);
    static partial void BuildTournament(Transform canvas, GameController game, GamePlayUI ui);
    static partial void BuildSharing(Transform canvas, GameController game, GamePlayUI ui);
}
