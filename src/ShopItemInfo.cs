/*
 * Drives one shop cell: Parse fills its icon, name, price and lock or used state from a Data
 * entry. Its three buttons forward the cell's idItem to the OnBuy, OnPreview and OnRemove
 * callbacks that the shop assigns. Listeners are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class ButtonUsed
{
    public Sprite buttonNormal;
    public Sprite buttonUsed;
}

public class ShopItemInfo : MonoBehaviour
{
    public ElementType type;
    public Action<int> OnBuy;
    public Action<int> OnPreview;
    public Action<int> OnRemove;

    public ButtonUsed buttonUnlock;
    public int idItem;
    public int priceItem;
    public Text textPrice;
    public Button btnUnlock;
    public Button btnPreview;
    public Image itemShop;
    public Image itemShopSub;
    public Image spriteButton;
    public Image shadow;
    public Image iconLock;
    public Image imageUnlocked;
    public Image imageSelected;
    public GameObject particleEffect;
    public Button btnRemove;
    public Image imageBackground;
    public Text textName;
    public bool isItemUnlocked;
    public bool isItemSelected;
    
    private void Start()
    {
        btnUnlock.onClick.AddListener(Buy);
        btnPreview.onClick.AddListener(Preview);
        btnRemove.onClick.AddListener(Remove);
    }

    /// <summary>
    /// Cells are reused across refreshes, so the selected mark, sub image and button sprite are
    /// reset before the lock state sets them again.
    /// </summary>
    public void Parse(ElementType _type, Data data,  int index, bool isUsed = false)
    {
        idItem = index;
        type = _type;
        itemShop.sprite = data.Icon;
        textName.text = data.Name;
        itemShop.SetNativeSize();
        itemShop.gameObject.transform.localPosition = Vector3.zero;
        textPrice.text = data.Price.ToString();
        priceItem = data.Price;
        isItemUnlocked = data.IsUnlocked;
        btnUnlock.image.sprite = buttonUnlock.buttonNormal;
        imageSelected.gameObject.SetActive(false);
        itemShopSub.gameObject.SetActive(false);
        
        if (isItemUnlocked)
        {
            textPrice.gameObject.SetActive(false);
            imageUnlocked.gameObject.SetActive(true);
            shadow.gameObject.SetActive(false);
            iconLock.gameObject.SetActive(false);
            
            // A used unlocked item shows the selected mark and the text Used in the price label
            // instead of the unlocked mark.
            if (isUsed == true && type != ElementType.NONE)
            {
                imageSelected.gameObject.SetActive(true);
                imageUnlocked.gameObject.SetActive(false);
                textPrice.gameObject.SetActive(true);
                textPrice.text = "Used";
                btnUnlock.image.sprite = buttonUnlock.buttonUsed;
            }
        }
        else
        {
            textPrice.gameObject.SetActive(true);
            imageUnlocked.gameObject.SetActive(false);
            shadow.gameObject.SetActive(true);
            iconLock.gameObject.SetActive(true);
        }
        // Activates the cell in case it was copied from a hidden template or left hidden.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Reached only when the argument's static type is HeadData; it runs the general Parse first,
    /// which hides itemShopSub, then shows the head as the icon and the win face over it.
    /// </summary>
    public void Parse(ElementType _type, HeadData data,  int index, bool isUsed)
    {
        Parse(_type, (Data) data, index, isUsed);
        itemShop.sprite = data.Head;
        itemShopSub.gameObject.SetActive(true);
        itemShopSub.sprite = data.Face.WinEmotion;
    }

    /// <summary>
    /// Plays the tap sound, then passes this cell's idItem to the handler set by the shop.
    /// </summary>
    public virtual void Buy()
    {
        SoundManager.s_Instance.PlayOnShoot(SoundType.MenuTap);
        OnBuy(idItem);
    }

    public virtual void Preview()
    {
        SoundManager.s_Instance.PlayOnShoot(SoundType.MenuTap);
        OnPreview(idItem);
    }

    public virtual void Remove()
    {
        SoundManager.s_Instance.PlayOnShoot(SoundType.MenuTap);
        OnRemove(idItem);
    }

    public void OnDestroy()
    {
        btnUnlock.onClick.RemoveListener(Buy);
        btnPreview.onClick.RemoveListener(Preview);
        btnRemove.onClick.RemoveListener(Remove);
    }
}
