using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneTools;

public static partial class HomeScene
{
    /// <summary>The shop's tabs, one per item category, in tab order.</summary>
    static readonly ElementType[] SHOP_TABS =
    {
        ElementType.Character, ElementType.Shoe, ElementType.Hat, ElementType.Glass,
        ElementType.Ball, ElementType.Stadium, ElementType.Skill
    };

    /// <summary>
    /// The shop (player's name and avatar, a tab per category with its template cell, the character
    /// preview), the shared notification popup, the coin panel and the rotating banner of the home panel.
    /// </summary>
    static partial void BuildShop(Transform canvas, HomeManager home)
    {
        PanelShop shop = Add<PanelShop>("panelShop", canvas, false);
        Transform t = shop.transform;
        shop.userName = Label("userName", t);
        shop.userAvatar = Picture("userAvatar", t);
        Button("btnCloseShop", t, shop.ClosePanel);

        ShopContent content = Add<ShopContent>("shopContent", t);
        content.types = SHOP_TABS;
        content.buttonIcons.buttonNormal = Catalogue.Art("tabNormal");
        content.buttonIcons.buttonClicked = Catalogue.Art("tabClicked");
        content.buttonTabs = new Button[SHOP_TABS.Length];
        for (int i = 0; i < SHOP_TABS.Length; i++)
        {
            content.buttonTabs[i] = Button("buttonTab" + SHOP_TABS[i], content.transform);
            Transform tab = Obj("content" + SHOP_TABS[i], content.transform, i == 0).transform;
            content.listItemShop.Add(new ItemShopByType { itemShop = { ShopCell(tab) } });
        }
        content.characterPreview = BuildPreview(t);
        home.panelShop = shop;

        PanelNotification notification = BuildNotification(canvas);
        PanelIAP iap = Add<PanelIAP>("panelIAP", canvas, false);
        iap.textCoin = Label("textCoin", iap.transform);
        Button("btnFreeCoin", iap.transform, notification.ShowVideoAds);
        Button("btnCloseIAP", iap.transform, iap.ClosePanel);
        Object.FindObjectOfType<PanelIAPController>().panelIAP = iap;
        Button("btnIAP", t, iap.OpenPanel);

        PanelAds ads = Add<PanelAds>("panelAds", home.panelHome.transform);
        ads.imageBanner = ads.gameObject.AddComponent<Image>();
        ads.listAdsBanner = new List<Sprite> { Catalogue.Art("banner0"), Catalogue.Art("banner1"), Catalogue.Art("banner2") };
    }

    /// <summary>A tab's template cell; ShopContent copies it per item and names each copy and its buttons.</summary>
    static ShopItemInfo ShopCell(Transform tab)
    {
        ShopItemInfo cell = Add<ShopItemInfo>("cell", tab);
        Transform c = cell.transform;
        cell.itemShop = Picture("itemShop", c);
        cell.itemShopSub = Picture("itemShopSub", c);
        cell.textName = Label("textName", c);
        cell.shadow = Picture("shadow", c);
        cell.iconLock = Picture("iconLock", c);
        cell.imageUnlocked = Picture("imageUnlocked", c);
        cell.imageSelected = Picture("imageSelected", c);
        cell.btnUnlock = Button("btnUnlock", c);
        cell.textPrice = Label("textPrice", cell.btnUnlock.transform);
        cell.btnPreview = Button("btnPreview", c);
        cell.btnRemove = Button("btnRemove", c);
        cell.buttonUnlock.buttonNormal = Catalogue.Art("buttonNormal");
        cell.buttonUnlock.buttonUsed = Catalogue.Art("buttonUsed");
        return cell;
    }

    /// <summary>The character as worn: head and face, hat, glasses, shoes with their effect, the ball.</summary>
    static CharacterPreview BuildPreview(Transform parent)
    {
        CharacterPreview preview = Add<CharacterPreview>("characterPreview", parent);
        Transform p = preview.transform;
        preview.head = Picture("head", p);
        preview.face = Picture("face", p);
        preview.hat = Picture("hat", p);
        preview.glass = Picture("glass", p);
        preview.shoes = Picture("shoes", p);
        preview.effectTransform = Obj("effectTransform", preview.shoes.transform).transform;
        preview.ball = Picture("ball", p);
        return preview;
    }

    /// <summary>
    /// The popup every panel uses. PanelNotification stays active (TSingleton finds it) and shows
    /// panelNotification with one group: 0 messages (its option plays the free-coin video), 1 the
    /// purchase confirmation, 2 not enough money (its option opens the coin panel). One group shows
    /// at a time, so the groups' parts share names.
    /// </summary>
    static PanelNotification BuildNotification(Transform canvas)
    {
        PanelNotification notification = Add<PanelNotification>("PanelNotification", canvas);
        notification.panelNotification = Obj("panelNotification", notification.transform, false);
        UnityAction[] options = { notification.ShowVideoAds, notification.BuyItemShop, notification.ShowIAP };
        string[] names = { "btnShowVideoAds", "btnBuyItemShop", "btnShowIAP" };
        notification.groupNotification = new GroupNotification[options.Length];
        for (int i = 0; i < options.Length; i++)
        {
            GroupNotification group = Add<GroupNotification>("groupNotification" + i, notification.panelNotification.transform, false);
            group.titleMessage = Label("titleMessage", group.transform);
            group.textMessage = Label("textMessage", group.transform);
            group.optionNotification = Obj("optionNotification", group.transform);
            Button option = Button(names[i], group.optionNotification.transform, options[i]);
            if (i == 2) option.onClick.AddListener(notification.ClosePanelNotification);
            Button("btnCloseNotification", group.transform, notification.ClosePanelNotification);
            notification.groupNotification[i] = group;
        }
        return notification;
    }
}
