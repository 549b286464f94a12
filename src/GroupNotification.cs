/*
 * Fills a shared message box for a notification type. It first resets the title to MESSAGE and
 * hides the option part. It then sets the text, re-showing the option part for types that need a
 * choice: not enough money, confirming a purchase, and video ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupNotification : MonoBehaviour {

	public Text titleMessage;
	public Text textMessage;
	public GameObject optionNotification;

	public void SetInfomation(NotificationType notificationType) {
		titleMessage.text = "MESSAGE";
		optionNotification.SetActive(false);
		// Types with no case keep the title reset and the options hidden, but leave the previous
		// message text unchanged.
		switch (notificationType) {
			case NotificationType.BuySucces:
				textMessage.text = ("Congratulations !                         You bought successfully.");	
				break;
			case NotificationType.BuyFailed:
				textMessage.text = ("Sorry ! You bought failed.");	
				break;
			case NotificationType.CantChangeName:
				textMessage.text = ("Sorry !\nYou can't use that name !");	
				break;
			case NotificationType.BackUp:
				textMessage.text = ("BackUp success !");	
				break;
			case NotificationType.Restore:
				textMessage.text = ("Restore success !");	
				break;
			case NotificationType.NotEnoughMoney:
				textMessage.text = ("You don't have enough money. Please get more coin !");	
				optionNotification.SetActive(true);
				break;
			case NotificationType.ChooseLevel:
				textMessage.text = "Please choose level first !";	
				break;
			case NotificationType.BuyItemShop:
				textMessage.text = "Are you sure ?";	
				optionNotification.SetActive(true);
				break;
			case NotificationType.VideoAds:
					titleMessage.text = "VIDEOS ADS";
					// The reward amount is read from GameConfig, so the text follows the
					// configured value.
					textMessage.text = string.Format("Watch a video for {0} coins", GameConfig.REWARD_WATCH_VIDEOADS);	
					optionNotification.SetActive(true);
				break;
		}
	}
}
