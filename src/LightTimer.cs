/*
 * Toggles the light every second after a 1 s delay; the first call sets intensity to 0 and the
 * next sets it to 1.
 */
using UnityEngine;

public class LightTimer : MonoBehaviour {

	public Light light;
	private bool active;

	void Start () {
		InvokeRepeating("repeatQueNoaEDoUnity",1,1);
	}

	void repeatQueNoaEDoUnity(){
		if(active){
			light.intensity = 1;
			active = false;
		}else if(!active){
			light.intensity = 0;
			active = true;
		}
	}
}
