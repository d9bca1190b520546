/*
 * Shows the latest string passed to the static UpdateTexto on this object's Text, refreshed once
 * per second. Because the fields are static, only the Text of the most recently started instance
 * is updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugJoystick : MonoBehaviour {

    private static string textoToUpdate = string.Empty;
    private static Text texto;

	// Use this for initialization
	void Start () {
        texto = GetComponent<Text>();
        texto.text = string.Empty;
        InvokeRepeating("UpdateTexto", 1, 1);
    }
	
	public static void UpdateTexto (string txt) {
        textoToUpdate = txt;
	}

    /// <summary>
    /// Private overload invoked by name through InvokeRepeating; only the last value set within
    /// each second is shown.
    /// </summary>
    private void UpdateTexto()
    {
        if (texto != null) {
            texto.text = textoToUpdate;
        }
    }
}
