/*
 * Button that loads asynchronously the scene named by the chosen enum value.
 */
using UnityEngine.SceneManagement;

public class LoadSceneButton : BaseButton {
	public SceneEnum sceneName;

	protected override void Action() {
		SceneManager.LoadSceneAsync(sceneName.ToString());
	}
}
