/*
 * Returns true only when the running player is Android, BlackBerry, iPhone, Tizen or Windows Phone
 * 8; editors and desktop players give false.
 */
using UnityEngine;

public class DevicePlatform : MonoBehaviour {

	public static bool IsMobile(){
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.BlackBerryPlayer
			|| Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.TizenPlayer
			|| Application.platform == RuntimePlatform.WP8Player;
	}
}
