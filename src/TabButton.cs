/*
 * Serializable data holders for tab buttons: a text image paired with the sprites for its on and
 * off states.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TextInTabButton
{
    public Image imgText;

    public TabState textState;
}

[System.Serializable]
public class TabState
{
    public Sprite stateOn;

    public Sprite stateOff;
}
