using UnityEngine;

/// <summary>
/// Home panel with no behaviour of its own.
/// </summary>
public class PanelHome : UIController
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
