using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The game's item catalogue with blank placeholder art. Scene builders call CreateDataCommon
/// once per scene. Items priced 0 are unlocked at first run.
/// </summary>
public static class Catalogue
{
    static readonly string[] k_Heads = { "Rocco", "Leon", "Kenji", "Marco", "Diego", "Ivan", "Omar", "Hugo", "Taro", "Finn", "Bruno", "Sami" };
    static readonly int[] k_HeadPrices = { 0, 0, 0, 0, 300, 300, 500, 500, 800, 800, 1200, 1500 };
    static readonly string[] k_Shoes = { "Classic", "Runner", "Striker", "Speedster", "Thunder", "Blaze", "Frost", "Venom", "Golden", "Rocket" };
    static readonly int[] k_ShoePrices = { 0, 0, 200, 200, 400, 600, 600, 800, 1000, 1200 };
    static readonly string[] k_Hats = { "Cap", "Beanie", "Cowboy", "Crown", "Viking", "Top Hat" };
    static readonly int[] k_HatPrices = { 150, 150, 300, 500, 500, 800 };
    static readonly string[] k_Glasses = { "Round", "Shades", "Aviator", "Star", "Monocle" };
    static readonly int[] k_GlassPrices = { 150, 200, 300, 500, 800 };
    static readonly string[] k_Balls = { "Classic", "Retro", "Beach", "Fire", "Ice", "Golden" };
    static readonly int[] k_BallPrices = { 0, 200, 300, 500, 500, 1000 };
    static readonly string[] k_Stadiums = { "Park", "City Arena", "Desert Dome", "Night Stadium" };
    static readonly int[] k_StadiumPrices = { 0, 500, 1000, 1500 };
    /// <summary>Skill prices in TypeSkill order; names come from the enum.</summary>
    static readonly int[] k_SkillPrices = { 0, 0, 300, 300, 500, 500, 800, 800 };
    /// <summary>Index of the first shoe that shows an effect.</summary>
    const int k_FirstShoeEffect = 5;

    /// <summary>
    /// Creates the scene's DataCommon GameObject with its skin managers filled.
    /// </summary>
    public static DataCommon CreateDataCommon()
    {
        GameObject go = new GameObject("DataCommon");
        DataCommon data = go.AddComponent<DataCommon>();

        data.listAvatar = new Sprite[10];
        for (int i = 0; i < data.listAvatar.Length; i++)
            data.listAvatar[i] = Art("Avatar" + i);
        data.rewardTournament = new List<int> { 100, 200, 400, 1000 };

        Fill(go.AddComponent<HeadSkinManager>(), k_Heads, k_HeadPrices, (item, i) =>
        {
            item.Head = item.Icon;
            string n = item.Name;
            item.Face = new FaceEmotion { NormalEmotion = Art(n + " Normal"), KickEmotion = Art(n + " Kick"), WinEmotion = Art(n + " Win") };
        });
        Fill(go.AddComponent<ShoeSkinManager>(), k_Shoes, k_ShoePrices, (item, i) =>
        {
            item.Shoe = item.Icon;
            item.Effect = i >= k_FirstShoeEffect ? Prefab("Effect " + item.Name, go) : null;
        });
        Fill(go.AddComponent<HatSkinManager>(), k_Hats, k_HatPrices, (item, i) => item.Hat = item.Icon);
        Fill(go.AddComponent<GlassSkinManager>(), k_Glasses, k_GlassPrices, (item, i) => item.Glass = item.Icon);
        Fill(go.AddComponent<BallManager>(), k_Balls, k_BallPrices, (item, i) => item.Ball = item.Icon);
        Fill(go.AddComponent<StadiumManager>(), k_Stadiums, k_StadiumPrices, (item, i) =>
        {
            item.Stadium = Prefab("Stadium " + item.Name, go);
            item.Stadium.AddComponent<SpriteRenderer>().sprite = Art(item.Name + " Background");
        });

        string[] skills = Enum.GetNames(typeof(TypeSkill));
        for (int i = 0; i < skills.Length; i++)
            skills[i] = Regex.Replace(skills[i].Replace("Skill", ""), "(?<=[a-z])(?=[A-Z])", " ");
        Fill(go.AddComponent<SkillManager>(), skills, k_SkillPrices, (item, i) => item.Skill = item.Icon);
        return data;
    }

    /// <summary>Adds one item per name, with its icon and price; setUp fills the type's own fields.</summary>
    static void Fill<TData>(SkinManagerBase<TData> manager, string[] names, int[] prices, Action<TData, int> setUp) where TData : Data, new()
    {
        for (int i = 0; i < names.Length; i++)
        {
            TData item = new TData { Name = names[i], Price = prices[i], Icon = Art(names[i]) };
            setUp(item, i);
            manager.ListData.Add(item);
        }
    }

    /// <summary>A blank named sprite.</summary>
    public static Sprite Art(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>An inactive object kept under DataCommon as a template for Instantiate.</summary>
    static GameObject Prefab(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent.transform);
        return go;
    }
}
