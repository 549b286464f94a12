using UnityEngine.SceneManagement;

/// <summary>
/// The scenes of the build, in SceneEnum order, as the engine loads them by name.
/// </summary>
public static class SceneList
{
    public static void Register()
    {
        SceneManager.AddScene(SceneEnum.Home.ToString(), HomeScene.Build);
        SceneManager.AddScene(SceneEnum.Game.ToString(), GameScene.Build);
    }
}
