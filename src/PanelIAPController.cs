/*
 * Singleton that opens the assigned shop panel, and does nothing when none is assigned.
 */
using UnityEngine;

public class PanelIAPController : Singleton<PanelIAPController>
{
    public UIController panelIAP;

    public void OpenPanelIAP()
    {
        if (panelIAP != null)
        {
            panelIAP.OpenPanel();
        }
    }
}
