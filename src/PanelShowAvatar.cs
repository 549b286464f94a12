/*
 * Avatar grid that highlights the chosen icon. It builds itself through the base Init on start. On
 * each ChooseAvatar event it turns every icon's effect off and turns on the one at the posted
 * index.
 */
using UnityEngine;
using ObserverFramework;

public class PanelShowAvatar : UIPanelChooseAvatar
{
    #region OVERRIDE
    /// <summary>
    /// Only forwards to the base implementation.
    /// </summary>
    public override void Init()
    {
        base.Init();
    }

    void Start()
    {
        Init();
        this.RegisterListener(EventID.ChooseAvatar, SetIndexSelected);
    }

    private void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.ChooseAvatar, SetIndexSelected);
        }
    }

    public override void SetIndexSelected(object param = null)
    {
        // The event must carry an int within the range of listIconAvatar.
        int index = (int)param;

        foreach (ItemChangeAvatar item in listIconAvatar)
        {
            // Clearing every icon first leaves exactly one highlight.
            item.effect.SetActive(false);
        }

        listIconAvatar[index].effect.SetActive(true);
    }
    #endregion
}
