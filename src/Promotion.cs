using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class Promotion : PopupBase
{
	public const string PRODUCT_ID_IOS = "com.briberel.bloodyescape";

    public ScreenType screenType;

    #region UI
	[Header("UI")]
	public Image imagePromo;
    #endregion

    #region Fields

    private GamePromo m_CurrentGame;

	public string url = string.Empty;

	#endregion

    #region Unity functions

	public override void Awake ()
	{
		base.Awake ();
		StartCoroutine(loadJson ());
	}

    #endregion

    #region Methods

	private IEnumerator loadJson()
	{
		WWW www = new WWW(url);

		yield return www;

		if (www.error == null) 
		{
			string result = www.text;
			Debug.Log (www.text);

			randomeGame (result);
		} 
		else 
		{
			Debug.Log ("-------------Cannot connect to server");
		}
	}

	protected override void OnClickedYes ()
	{
		base.OnClickedYes ();

		string storeUrl = string.Empty;

		#if UNITY_ANDROID
		storeUrl = ANDROIDURL + m_CurrentGame.android_id;
		#elif UNITY_IOS
		storeUrl = IOSURL + m_CurrentGame.ios_id;
		#endif

		Application.OpenURL (storeUrl);
	}

	private List<GamePromo> parseJson(string json)
	{
		JsonWrapper<GamePromo> jsonWrapper = JsonUtility.FromJson<JsonWrapper<GamePromo>>(json);

		if (!jsonWrapper.enable) 
		{
			return null;
		}

		List<GamePromo> list = jsonWrapper.games;
		if (list != null) 
		{
			removeExcludedGames (ref list);
			return list;
		}
		return null;
	}

	private void removeExcludedGames(ref List<GamePromo> list)
	{
		int count = list.Count;
		for (int i = count - 1; i >= 0; i--) 
		{
			GamePromo game = list [i];
			bool cond = game.android_id.Equals (Application.identifier) || game.ios_id.Equals (PRODUCT_ID_IOS);
			#if UNITY_IOS
			cond = cond || !game.IsIOSAvailable();
			#elif UNITY_ANDROID
			cond = cond || !game.IsAndroidAvailable();
			#endif

			if (cond) 
			{
				list.RemoveAt (i);
			}
		}
	}

	private void randomeGame(string json)
	{
		List<GamePromo> list = parseJson (json);
		if (list != null && list.Count > 0) 
		{
			int index = UnityEngine.Random.Range (0, list.Count);
			m_CurrentGame = list [index];
			loadGame (m_CurrentGame);
		}
	}

	private IEnumerator loadImage(string imageURL, System.Action<Sprite> onCompleted)
	{
		WWW www = new WWW(imageURL);
		yield return www;

		if (www.error == null)
		{


			Texture2D tempTexture = www.texture;
			Sprite mSprite = Sprite.Create(tempTexture, 
				new Rect(0, 0, tempTexture.width, tempTexture.height), Vector2.zero);

			onCompleted.Invoke (mSprite);
		}
		else 
		{
			onCompleted.Invoke (null);
		}
	}

	private void loadGame(GamePromo game)
	{
		string urlImage = screenType == ScreenType.Horizontal ? game.image_landscape : game.image_portrait;
		StartCoroutine (loadImage (urlImage, (Sprite sprite) => {
			if (sprite != null) {
                imagePromo.sprite = sprite;
                Show();
			} 
		}));
	}

	#endregion
}
