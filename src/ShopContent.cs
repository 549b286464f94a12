using System.Collections.Generic;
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
