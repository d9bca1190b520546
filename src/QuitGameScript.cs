/*
 * Offers two actions: quit the application, or deactivate this GameObject.
 */
using UnityEngine;

public class QuitGameScript : MonoBehaviour {
	
	public void QuitGame()
	{
		Application.Quit();
	}
	
	public void CloseQuit()
	{
		gameObject.SetActive(false);
	}
}
