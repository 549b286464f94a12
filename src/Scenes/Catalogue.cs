/*
 * Builds one DataCommon GameObject that holds ten avatar sprites, the tournament rewards and one
 * skin manager per item category, and returns its DataCommon component. Each category is a pair of
 * parallel name and price arrays. Fill pairs them by index, gives each item a blank sprite named
 * after it, and lets a per-category callback set the fields only that type has. Shoe effects and
 * stadiums are inactive child objects under the DataCommon object. Skill names are built from the
 * TypeSkill enum names.
 */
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
    static readonly string[] HEADS = { "Rocco", "Leon", "Kenji", "Marco", "Diego", "Ivan", "Omar", "Hugo", "Taro", "Finn", "Bruno", "Sami" };
    /// <summary>
    /// Each price array must have at least as many entries as its name array, because Fill reads
    /// prices[i] for every name.
    /// </summary>
    static readonly int[] HEAD_PRICES = { 0, 0, 0, 0, 300, 300, 500, 500, 800, 800, 1200, 1500 };
    static readonly string[] SHOES = { "Classic", "Runner", "Striker", "Speedster", "Thunder", "Blaze", "Frost", "Venom", "Golden", "Rocket" };
    static readonly int[] SHOE_PRICES = { 0, 0, 200, 200, 400, 600, 600, 800, 1000, 1200 };
    static readonly string[] HATS = { "Cap", "Beanie", "Cowboy", "Crown", "Viking", "Top Hat" };
    static readonly int[] HAT_PRICES = { 150, 150, 300, 500, 500, 800 };
    static readonly string[] GLASSES = { "Round", "Shades", "Aviator", "Star", "Monocle" };
    static readonly int[] GLASS_PRICES = { 150, 200, 300, 500, 800 };
    static readonly string[] BALLS = { "Classic", "Retro", "Beach", "Fire", "Ice", "Golden" };
    static readonly int[] BALL_PRICES = { 0, 200, 300, 500, 500, 1000 };
    static readonly string[] STADIUMS = { "Park", "City Arena", "Desert Dome", "Night Stadium" };
    static readonly int[] STADIUM_PRICES = { 0, 500, 1000, 1500 };
    /// <summary>Skill prices in TypeSkill order; names come from the enum.</summary>
    static readonly int[] SKILL_PRICES = { 0, 0, 300, 300, 500, 500, 800, 800 };
    /// <summary>Index of the first shoe that shows an effect.</summary>
    const int FIRST_SHOE_EFFECT = 5;

    /// <summary>
    /// Creates the scene's DataCommon GameObject with its skin managers filled.
    /// </summary>
    public static DataCommon CreateDataCommon()
    {
        GameObject go = new GameObject("DataCommon");
        DataCommon data = go.AddComponent<DataCommon>();

        // The sprites are named Avatar0 through Avatar9.
        data.listAvatar = new Sprite[10];
        for (int i = 0; i < data.listAvatar.Length; i++)
            data.listAvatar[i] = Art("Avatar" + i);
        data.rewardTournament = new List<int> { 100, 200, 400, 1000 };

        Fill(go.AddComponent<HeadSkinManager>(), HEADS, HEAD_PRICES, (item, i) =>
        {
            item.Head = item.Icon;
            string n = item.Name;
            item.Face = new FaceEmotion { NormalEmotion = Art(n + " Normal"), KickEmotion = Art(n + " Kick"), WinEmotion = Art(n + " Win") };
        });
        Fill(go.AddComponent<ShoeSkinManager>(), SHOES, SHOE_PRICES, (item, i) =>
        {
            item.Shoe = item.Icon;
            // With FIRST_SHOE_EFFECT at 5, shoes 5 to 9 (Blaze to Rocket) get a template named
            // like "Effect Blaze", and shoes 0 to 4 get null.
            item.Effect = i >= FIRST_SHOE_EFFECT ? Prefab("Effect " + item.Name, go) : null;
        });
        Fill(go.AddComponent<HatSkinManager>(), HATS, HAT_PRICES, (item, i) => item.Hat = item.Icon);
        Fill(go.AddComponent<GlassSkinManager>(), GLASSES, GLASS_PRICES, (item, i) => item.Glass = item.Icon);
        Fill(go.AddComponent<BallManager>(), BALLS, BALL_PRICES, (item, i) => item.Ball = item.Icon);
        Fill(go.AddComponent<StadiumManager>(), STADIUMS, STADIUM_PRICES, (item, i) =>
        {
            item.Stadium = Prefab("Stadium " + item.Name, go);
            // Each stadium's background sprite is named after the stadium, so Park gets "Park
            // Background".
            item.Stadium.AddComponent<SpriteRenderer>().sprite = Art(item.Name + " Background");
        });

        // SKILL_PRICES is matched to these names by enum declaration order, so it needs at least
        // one price per TypeSkill member.
        string[] skills = Enum.GetNames(typeof(TypeSkill));
        for (int i = 0; i < skills.Length; i++)
            skills[i] = Regex.Replace(skills[i].Replace("Skill", ""), "(?<=[a-z])(?=[A-Z])", " ");
        Fill(go.AddComponent<SkillManager>(), skills, SKILL_PRICES, (item, i) => item.Skill = item.Icon);
        return data;
    }

    /// <summary>Adds one item per name, with its icon and price; setUp fills the type's own fields.</summary>
    static void Fill<TData>(SkinManagerBase<TData> manager, string[] names, int[] prices, Action<TData, int> setUp) where TData : Data, new()
    {
        for (int i = 0; i < names.Length; i++)
        {
            // setUp runs before Add, so each item is complete when the manager receives it;
            // callbacks that copy Icon share that same sprite object.
            TData item = new TData { Name = names[i], Price = prices[i], Icon = Art(names[i]) };
            setUp(item, i);
            manager.ListData.Add(item);
        }
    }

    /// <summary>A blank named sprite.</summary>
    public static Sprite Art(string name)
    {
        // Each call makes a new 32×32 texture and sprite, pivoted at the centre.
        Sprite sprite = Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>An inactive object kept under DataCommon as a template for Instantiate.</summary>
    static GameObject Prefab(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // It stays inactive so it only serves as a template, and parenting ties its lifetime to
        // the DataCommon object.
        go.SetActive(false);
        go.transform.SetParent(parent.transform);
        return go;
    }
}
