using ObserverFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One skill in the skill picker. A tap on an unlocked item posts ChooseItemSkill with idSkill;
/// the panel decides whether it is chosen and shows imageChoose, while tapping a chosen item
/// clears its own mark (the panel then drops it).
/// </summary>
public class ItemSkillBase : MonoBehaviour, IPointerClickHandler
{
    public int idSkill;
    public bool isUnlocked;
    public Image imageChoose;
    public Image imageIcon;
    public Text textName;
    /// <summary>Lock mark shown while the skill is locked (optional).</summary>
    public GameObject iconLock;

    public void SetDataToItem(int id, Sprite icon, string nameSkill, bool unlocked)
    {
        idSkill = id;
        isUnlocked = unlocked;
        // Named by id so a host or test can tap a given skill.
        gameObject.name = "ItemSkill" + id;
        if (imageIcon != null) imageIcon.sprite = icon;
        if (textName != null) textName.text = nameSkill;
        imageChoose.gameObject.SetActive(false);
        UpdateDataItem();
    }

    /// <summary>
    /// Shows the lock state; a locked item is dimmed.
    /// </summary>
    public void UpdateDataItem()
    {
        if (iconLock != null) iconLock.SetActive(!isUnlocked);
        if (imageIcon != null) imageIcon.color = isUnlocked ? Color.white : Color.gray;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ChooseItem();
    }

    public void ChooseItem()
    {
        if (!isUnlocked)
        {
            return;
        }

        if (imageChoose.gameObject.activeSelf)
        {
            imageChoose.gameObject.SetActive(false);
        }

        this.PostEvent(EventID.ChooseItemSkill, idSkill);
    }
}
