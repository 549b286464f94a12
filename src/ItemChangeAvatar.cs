/*
 * Avatar choice button that broadcasts its id as a ChooseAvatar event and shows its highlight
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;
using ObserverFramework;

public class ItemChangeAvatar : MonoBehaviour
{
    public Image avatar;
	public int id;
    public GameObject effect;

    public void ChooseAvatar()
    {
        this.PostEvent(EventID.ChooseAvatar, id);
        effect.SetActive(true);
    }
}
