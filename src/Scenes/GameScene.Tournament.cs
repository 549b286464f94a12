using UnityEngine;
using static SceneTools;

public static partial class GameScene
{
    /// <summary>
    /// The Game scene's tournament part: the controller that records the round when the result
    /// panel's Next posts NextRound, and the tournament result panel that pays the prize.
    /// </summary>
    static partial void BuildTournament(Transform canvas, GameController game, GamePlayUI ui)
    {
        Add<TournamentController>("TournamentController");

        PanelResultTournament panel = Add<PanelResultTournament>("panelResultTournament", canvas, false);
        Transform t = panel.transform;
        panel.imageTitle = Picture("imageTitle", t);
        panel.resultText = new[] { Catalogue.Art("Champion"), Catalogue.Art("Knocked Out") };
        panel.imageShadow = Picture("imageShadow", t);
        panel.imageAvatar = Picture("imageAvatar", t);
        panel.textUserName = Label("textUserName", t);
        panel.textTotalCoin = Label("textTotalCoin", t);
        panel.textCoinRecieve = Label("textCoinRecieve", t);
        panel.textColor = new Color32(255, 200, 0, 255);
        panel.effectAddCoin = Add<EffectAddCoin>("effectAddCoinTournament", t);
        panel.effectAddCoin.textCoin = panel.effectAddCoin.gameObject.AddComponent<UnityEngine.UI.Text>();
        panel.psCoinAdd = Obj("psCoinAddTournament", t);
        panel.buttonHome = Button("buttonHomeTournament", t);
        panel.buttonDoubleCoin = Button("buttonDoubleCoin", t);
        ui.panelsGamePlay.panelResultTournament = panel;
    }
}
