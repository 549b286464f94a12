using UnityEngine;

/// <summary>
/// Facebook share dialog with no behaviour of its own.
/// </summary>
public class PanelDialogShareFB : UIController {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
