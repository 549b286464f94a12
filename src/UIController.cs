using UnityEngine;

/// <summary>
/// Base of every panel: a panel is shown and hidden by switching its own GameObject.
/// </summary>
public class UIController : MonoBehaviour
{
    public void OpenPanel()
    {
        gameObject.SetActive(true);
    }

    public virtual void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
