/*
 * Info panel with three buttons wired in Start. The rate and social buttons open fixed web pages
 * in the external browser through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInfo : UIController
{
    public Button btnEmail;

    public Button btnRateUs;

    public Button btnFacebook;

    // Use this for initialization
    void Start()
    {
        btnEmail.onClick.AddListener(ButtonEmail);
        btnRateUs.onClick.AddListener(ButtonRateUs);
        btnFacebook.onClick.AddListener(ButtonFacebook);
    }

    private void ButtonEmail()
    {
    }

    private void ButtonRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.welravex.superstarheadsoccer");
    }

    private  void ButtonFacebook()
    {
        Application.OpenURL("https://www.facebook.com/SelleNex");
    }
}
