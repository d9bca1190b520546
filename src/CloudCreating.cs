/*
 * Scatters random cloud prefabs as children at startup, 25 or 50 by quality level, and lets
 * ChangeColor tint the shared cloud material.
 */
using UnityEngine;

public class CloudCreating : MonoBehaviour {
	
	public GameObject[] clouds;
	public Material CloudMat;
	int cloudquantity;
    void Start()
    {
		if (QualitySettings.GetQualityLevel() < 4){
         cloudquantity = 25; 
		} 
		
        if (QualitySettings.GetQualityLevel()>= 4){
         cloudquantity = 50; 
		} 

		CloudMat.shader = Shader.Find("My Shaders/AlphaSelfIllum");
            // Quality levels 0 and 1 get no clouds.
            if (QualitySettings.GetQualityLevel()> 1){
		    Create();
        }
    }

	public void ChangeColor (){
		CloudMat.SetColor("_Color",  RenderSettings.ambientSkyColor);
	}
	
	void Create () {
		for (int i = 0; i < cloudquantity; i++){
		// Integer Random.Range excludes its max, so the index stays below clouds.Length.
		GameObject go = Instantiate	(clouds[Random.Range(0,clouds.Length)], new Vector3(Random.Range(-2000, 2400), Random.Range(600 ,850), Random.Range(-5000, 4600)),Quaternion.identity) as GameObject;
	
			go.transform.parent = this.transform;
		}
	}
	
	
}
