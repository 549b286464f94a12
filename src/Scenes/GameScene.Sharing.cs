using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Game scene's sharing part: the Facebook manager with its share dialog, shutter and notice,
/// the share buttons of the result and pause panels, and the rating panel.
/// </summary>
public static partial class GameScene
{
    static partial void BuildSharing(Transform canvas, GameController game, GamePlayUI ui)
    {
        // Under the canvas it is not kept across loads: each scene has its own, holding that scene's UI.
        FacebookManager facebook = SceneTools.Add<FacebookManager>("FacebookManager", canvas);

        // Share from the result (GameController.ButtonShare) and from the pause panel (PanelShare).
        SceneTools.Button("btnShare", ui.panelsGamePlay.panelResult.transform, ui.ButtonShare);
        PanelShare share = SceneTools.Add<PanelShare>("PanelShare", ui.panelsGamePlay.panelPause.transform);
        share.buttonShare = SceneTools.Button("buttonShare", share.transform);
        SceneTools.Button("btnShareLink", share.transform, facebook.ShareFB);

        PanelDialogShareFB dialog = SceneTools.Add<PanelDialogShareFB>("panelDialog", canvas, false);
        facebook.panelDialog = dialog;
        facebook.imageShare = SceneTools.Add<RawImage>("imageShare", dialog.transform);
        facebook.textInput = SceneTools.Add<InputField>("textInput", dialog.transform);
        SceneTools.Button("btnShareFacebook", dialog.transform, facebook.ShareFacebook);
        SceneTools.Button("btnCloseShare", dialog.transform, dialog.ClosePanel);

        // The notice waits above the top edge and slides down by FacebookManager.distance.
        facebook.panelNotification = SceneTools.Picture("panelNotification", canvas).gameObject;
        facebook.panelNotification.transform.localPosition = new Vector3(0f, Screen.height / 2f + facebook.distance / 2f, 0f);
        facebook.textNotification = SceneTools.Label("textNotification", facebook.panelNotification.transform);
        facebook.shutter = SceneTools.Picture("shutter", canvas).gameObject;
        facebook.shutter.SetActive(false);

        PanelRateGame rate = SceneTools.Add<PanelRateGame>("panelRateUs", canvas, false);
        rate.buttonRateUs = SceneTools.Button("buttonRateUs", rate.transform);
        rate.buttonCancel = SceneTools.Button("buttonCancel", rate.transform);
        ui.panelsGamePlay.panelRateUs = rate;
    }
}
