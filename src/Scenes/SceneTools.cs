using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a scene file gives the builders: named objects under a parent, with the components and
/// fields the inspector would set. Awake and OnEnable wait until the builder returns.
/// </summary>
public static class SceneTools
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    public static Image Picture(string name, Transform parent, Sprite sprite = null)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = sprite != null ? sprite : Catalogue.Art(name);
        return image;
    }

    /// <summary>A button with its image; onClick is a listener the scene file would hold.</summary>
    public static Button Button(string name, Transform parent, UnityAction onClick = null)
    {
        Button button = Picture(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }
}
