using System.Collections.Generic;
using ObserverFramework;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ButtonIcons
{
    public Sprite buttonClicked;
    public Sprite buttonNormal;
}

/// <summary>
/// Groups the shop cells of one item category.
/// </summary>
[System.Serializable]
public class ItemShopByType
{
    public List<ShopItemInfo> itemShop = new List<ShopItemInfo>();
}

/// <summary>
/// Owner of the shop cells: tab i shows the items of category types[i] in the cells of
/// listItemShop[i]. The first cell of a tab is its template: missing cells are copied from it
/// under the same parent, which is the tab's content shown by ChangeTab.
/// </summary>
public class ShopContent : MonoBehaviour
{
    public ElementType[] types;
    public List<ItemShopByType> listItemShop = new List<ItemShopByType>();
    public Button[] buttonTabs;
    public ButtonIcons buttonIcons;
    public CharacterPreview characterPreview;

    /// <summary>
    /// Category of the item waiting for the "Are you sure ?" confirmation; NONE when none waits.
    /// </summary>
    ElementType m_TypeBuy = ElementType.NONE;

    #region Unity lifecycle
    void OnEnable()
    {
        Refresh();
    }

    void Start()
    {
        this.RegisterListener(EventID.BuyItemShop, BuyItemShop);
        for (int i = 0; i < buttonTabs.Length; i++)
        {
            int tab = i;
            buttonTabs[i].onClick.AddListener(() => ChangeTab(tab));
        }
        ChangeTab(0);
    }

    void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.BuyItemShop, BuyItemShop);
        }
    }
    #endregion

    #region Shop
    public void ChangeTab(int tab)
    {
        for (int i = 0; i < listItemShop.Count; i++)
        {
            listItemShop[i].itemShop[0].transform.parent.gameObject.SetActive(i == tab);
            if (i < buttonTabs.Length)
            {
                buttonTabs[i].image.sprite = (i == tab) ? buttonIcons.buttonClicked : buttonIcons.buttonNormal;
            }
        }
    }

    /// <summary>
    /// Parses every cell again from the data and shows the saved items on the preview.
    /// </summary>
    public void Refresh()
    {
        for (int tab = 0; tab < types.Length && tab < listItemShop.Count; tab++)
        {
            FillTab(tab);
        }
        if (characterPreview != null)
        {
            characterPreview.gameObject.SendMessage("FillData");
        }
    }

    void FillTab(int tab)
    {
        ElementType type = types[tab];
        ISkinManager category = GetCategory(type);
        List<ShopItemInfo> cells = listItemShop[tab].itemShop;

        for (int i = 0; i < category.Length; i++)
        {
            if (i >= cells.Count)
            {
                cells.Add(Instantiate(cells[0], cells[0].transform.parent));
            }

            ShopItemInfo cell = cells[i];
            Data data = category.GetData(i);
            bool isUsed = IsUsed(type, category, i);

            if (data is HeadData)
                cell.Parse(type, (HeadData)data, i, isUsed);
            else
                cell.Parse(type, data, i, isUsed);

            // Each cell's buttons get their own names (e.g. "BuyHat0"), so each can be told apart.
            cell.name = type.ToString() + i;
            cell.btnUnlock.name = "Buy" + cell.name;
            cell.btnPreview.name = "Preview" + cell.name;
            cell.btnRemove.name = "Remove" + cell.name;
            cell.isItemSelected = isUsed;
            cell.btnRemove.gameObject.SetActive(isUsed && (type == ElementType.Hat || type == ElementType.Glass));
            cell.OnBuy = (id) => Buy(type, id);
            cell.OnPreview = (id) => Preview(type, id);
            cell.OnRemove = (id) => Remove(type, id);
        }
    }

    /// <summary>
    /// Skills are never worn, so no skill shows as used.
    /// </summary>
    bool IsUsed(ElementType type, ISkinManager category, int index)
    {
        return type != ElementType.Skill && category.CurrentIndex == index;
    }

    /// <summary>
    /// An unlocked item's button uses it; a locked one asks for confirmation first.
    /// </summary>
    void Buy(ElementType type, int index)
    {
        if (GetCategory(type).GetData(index).IsUnlocked)
        {
            Use(type, index);
            return;
        }
        m_TypeBuy = type;
        TSingleton<PanelNotification>.Instance.ShowNotification(NotificationType.BuyItemShop, index);
    }

    /// <summary>
    /// Runs on the confirmation: pays, unlocks (saved at once) and uses the item.
    /// </summary>
    void BuyItemShop(object param)
    {
        if (m_TypeBuy == ElementType.NONE) return;

        ElementType type = m_TypeBuy;
        m_TypeBuy = ElementType.NONE;
        int index = (int)param;
        Data data = GetCategory(type).GetData(index);
        LoadSceneManager wallet = Singleton<LoadSceneManager>.s_Instance;
        int totalCoin = wallet.LoadTotalCoin();

        // Takes the price, or shows the not-enough-money notice itself and takes nothing.
        wallet.AddSubCoin(-data.Price);
        if (totalCoin < data.Price) return;

        data.IsUnlocked = true;
        this.PostEvent(EventID.ShowTotalCoinInShop);
        TSingleton<PanelNotification>.Instance.ShowNotification(NotificationType.BuySucces);
        Use(type, index);
    }

    /// <summary>
    /// Makes an unlocked item the category's current one (saved); the head is also the chosen
    /// character. A skill is not worn: its cells are only redrawn.
    /// </summary>
    void Use(ElementType type, int index)
    {
        ISkinManager category = GetCategory(type);
        if (!category.GetData(index).IsUnlocked) return;

        if (type != ElementType.Skill) category.CurrentIndex = index;
        if (type == ElementType.Character)
        {
            GameConfig.SetDataElementSelected(ElementType.Character, index);
        }
        Refresh();
    }

    /// <summary>
    /// An unlocked item is used; a locked one is only shown on the preview until the next Refresh.
    /// </summary>
    void Preview(ElementType type, int index)
    {
        Data data = GetCategory(type).GetData(index);
        if (data.IsUnlocked)
        {
            Use(type, index);
            return;
        }
        if (characterPreview == null) return;

        switch (type)
        {
            case ElementType.Character:
                ShowSprite(characterPreview.head, ((HeadData)data).Head);
                ShowSprite(characterPreview.face, ((HeadData)data).Face.WinEmotion);
                break;
            case ElementType.Shoe:
                characterPreview.ChangeShoes(index);
                break;
            case ElementType.Hat:
                ShowSprite(characterPreview.hat, ((HatData)data).Hat);
                break;
            case ElementType.Glass:
                ShowSprite(characterPreview.glass, ((GlassData)data).Glass);
                break;
            case ElementType.Ball:
                ShowSprite(characterPreview.ball, ((BallData)data).Ball);
                break;
        }
    }

    static void ShowSprite(Image image, Sprite sprite)
    {
        if (image != null)
        {
            image.sprite = sprite;
            image.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Takes off the worn hat or glasses (index -1 is none).
    /// </summary>
    void Remove(ElementType type, int index)
    {
        ISkinManager category = GetCategory(type);
        if ((type == ElementType.Hat || type == ElementType.Glass) && category.CurrentIndex == index)
        {
            category.CurrentIndex = -1;
            Refresh();
        }
    }
    #endregion

    #region Categories
    static ISkinManager GetCategory(ElementType type)
    {
        DataCommon data = Singleton<DataCommon>.s_Instance;
        switch (type)
        {
            case ElementType.Character: return data.GetSkinByType<HeadSkinManager>();
            case ElementType.Shoe: return data.GetSkinByType<ShoeSkinManager>();
            case ElementType.Hat: return data.GetSkinByType<HatSkinManager>();
            case ElementType.Glass: return data.GetSkinByType<GlassSkinManager>();
            case ElementType.Ball: return data.GetSkinByType<BallManager>();
            case ElementType.Stadium: return data.GetSkinByType<StadiumManager>();
            default: return data.GetSkinByType<SkillManager>();
        }
    }
    #endregion
}
