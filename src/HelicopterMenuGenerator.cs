using System.Collections;
using UnityEngine;
using System.IO;

/// <summary>
/// Turns each helicopter prefab into a static menu icon PNG; ScreenUpdate is meant to be driven by
/// InvokeRepeating, which it cancels itself once the list is done.
/// </summary>
public class HelicopterMenuGenerator : MonoBehaviour
{

	// helicopter to process!
	public GameObject _heli;

	// Array de helicopteros, pra gerar os menuicons
	public GameObject[] _helicopters;

	private GameObject newHeli;
	private int count = 0;

	// Use this for initialization
	public void Start ()
	{
		if (_heli) {
			ProcessHelicopter(_heli); 
		}
	}
	
	// Screenshot helikes stuff
	public void ScreenUpdate ()
	{
		// The count <= Length bound lets one more pass run after the last spawn, so the final
		// helicopter still gets its screenshot before the invoke is cancelled.
		if(_helicopters != null && _helicopters.Length > 0 && count <= _helicopters.Length){
			if(newHeli != null){
				// Both corners start at the opposite infinity so the first box always replaces them.
				Vector2 maxCorner = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
				Vector2 minCorner = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
				Vector2 bbMinMax = Vector2.zero;

				// pega os BoxColliders do Colisor e faz o calculo pra pegar o maior, e fazer o rezize da camera
				BoxCollider[] boxes = Extensions.Search(newHeli.transform, "Colisor").gameObject.GetComponents<BoxCollider>();
				// Average centre of the large boxes only; the result is computed but never fed to
				// the camera.
				Vector2 rezesencp = Vector2.zero;
				int chls = 0;
				foreach(BoxCollider box in boxes){
					// escolhe o maior x / z (usamos z pois é o valor da esquerda pra direita
					if(maxCorner.x < box.bounds.max.x) {maxCorner.x = box.bounds.max.x;}
					if(maxCorner.y < box.bounds.max.z) {maxCorner.y = box.bounds.max.z;}

					// escolhe o maior x / z (usamos z pois é o valor da esquerda pra direita
					if(minCorner.x > box.bounds.min.x) {minCorner.x = box.bounds.min.x;}
					if(minCorner.y > box.bounds.min.z) {minCorner.y = box.bounds.min.z;}

					// descarta boxes muito pequenos, só funciona pq a maioria da área da heli usa extensoes que nao sao de acordo com o espacial do helicoptero
					if(box.bounds.size.x > 100.0f && box.bounds.size.z > 100.0f){
						rezesencp.x += box.bounds.center.x;
						rezesencp.y += box.bounds.center.z;
						chls++;
					}
				}

				// With no box over 100 units on both axes the sum stays zero and is not divided.
				if(chls != 0) rezesencp /= chls;
				rezesencp.x += newHeli.transform.position.x;
				rezesencp.y += newHeli.transform.position.z;

				// Extent of the union of all boxes on x and z, e.g. max corner 300 and min corner
				// -200 give 500.
				bbMinMax.x = maxCorner.x - minCorner.x;
				bbMinMax.y = maxCorner.y - minCorner.y;

				// The larger extent wins so the whole helicopter fits; halving it matches
				// orthographicSize, which is half the view height, so 500 gives 250.
				float boundingBoxSize = (bbMinMax.x > bbMinMax.y) ? bbMinMax.x : bbMinMax.y;
				boundingBoxSize *= 0.5f; // (pq o anterior era o tamanho de 2 quadrantes)

				Camera.main.orthographicSize = boundingBoxSize;

				// faz o screenshot
				TakeScreenShot(newHeli.name, 924, 506);

				Debug.Log("PROCESSING: " + newHeli.name); 

				// Deactivated before DestroyImmediate so it cannot appear in the next render.
				newHeli.SetActive(false);

				DestroyImmediate(newHeli);
			}

			// Spawning happens after the shot, so each helicopter is photographed on the following
			// call once its scripts are stripped.
			if(count < _helicopters.Length){

				newHeli = Instantiate(_helicopters[count++]);
				ProcessHelicopter(newHeli);
				Camera.main.transform.LookAt(Extensions.Search(newHeli.transform, "CG").position);
			}else{
				// fim dos helicopteros
				CancelInvoke("ScreenUpdate");
			}
		}
	}

	/// <summary>
	/// Renders the main camera offscreen at width by height and writes a PNG into the project's
	/// asset folder, so the folder must exist.
	/// </summary>
	public void TakeScreenShot(string helicopterName, int width, int height){
		Camera.main.clearStencilAfterLightingPass = true;

		// criação da render texture
		RenderTexture myHighResolutionScreenShotTexture = new RenderTexture(width, height, 24);
		myHighResolutionScreenShotTexture.DiscardContents(true, true);
		myHighResolutionScreenShotTexture.filterMode = FilterMode.Trilinear;
		myHighResolutionScreenShotTexture.anisoLevel = 16;
		myHighResolutionScreenShotTexture.antiAliasing = 8;

		// seleciona o target buffer da câmera
		Camera.main.targetTexture = myHighResolutionScreenShotTexture;

		// cria a textura pra pegar os dados do render e ler depois
		Texture2D screenShot = new Texture2D(width, height, TextureFormat.ARGB32, false);
		screenShot.filterMode = FilterMode.Trilinear;
		screenShot.anisoLevel = 16;

		// renderiza
		Camera.main.Render();

		// seleciona e lê
		RenderTexture.active = myHighResolutionScreenShotTexture; 
		// ReadPixels reads from RenderTexture.active, which must be set before this call and
		// cleared after.
		screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);

		// limpa
		Camera.main.targetTexture = null;
		RenderTexture.active = null; 
		myHighResolutionScreenShotTexture.Release();
		DestroyImmediate(myHighResolutionScreenShotTexture);

		// grava arquivo
		byte[] bytes = screenShot.EncodeToPNG();
		DestroyImmediate(screenShot);
		// Text from the first '(' on is dropped, so "ufo(Clone)" is saved as "ufo-menuicon.png".
		string path = "Assets/Gizmos/MainMenu/HelicopterIcons/" + helicopterName.Split('(')[0] + "-menuicon.png";
		File.WriteAllBytes(path, bytes);
	}

	
	// remove todos os scripts desnecessários
	public static void ProcessHelicopter(GameObject helicopter)
	{
		// default value
		float rotorSpeed = 1350.0f;

		// destroy
		DestroyImmediate(helicopter.GetComponent<ExhaustGasses>());
		// Strips flight, health and physics scripts so the copy stays frozen for the shot;
		// DestroyImmediate on a missing component is not guarded here.
		DestroyImmediate(helicopter.GetComponent<ChopperController>());
		DestroyImmediate(helicopter.GetComponent<CameraSwitcerForDemoScene>());
		DestroyImmediate(helicopter.GetComponent<ChopperHealth>());
		DestroyImmediate(helicopter.GetComponent<Aircraft>());

		DestroyImmediate(helicopter.GetComponent<ShadowManager>());

		DestroyImmediate(helicopter.GetComponent<BoxCollider>());
		DestroyImmediate(helicopter.GetComponent<Rigidbody>());

		// Throws if the prefab has no JoystickManche child.
		JoystickManche manche = helicopter.GetComponentInChildren<JoystickManche>();
		manche.enabled = false;

		// Matches are collected first so the child list is not changed while it is being walked.
		ArrayList targetList = new ArrayList();
		foreach(Transform child in helicopter.transform)
		{
			if(child.name == "ThrottleController")
			{
				targetList.Add(child);
			}
		}
		
		foreach(Transform child in targetList)
		{
			// Destroy is deferred to the end of the frame, unlike the DestroyImmediate calls
			// above.
			Destroy(child.gameObject);
		}

		/* remove the rotor animation */
		RotorTRigger[] oldRotorAnimator = helicopter.GetComponentsInChildren<RotorTRigger>();
		foreach(RotorTRigger script in oldRotorAnimator)
		{
			script.enabled = false;
			Destroy(script);
		}

		RotorManager[] rotorAnim = helicopter.GetComponentsInChildren<RotorManager>();
		foreach(RotorManager rotor in rotorAnim)
		{
			rotor.enabled = false;
			rotor.CancelInvoke("updatePas");
			Destroy(rotor);
			Debug.Log("apagando rotor");
		}

		Color clr = Color.white;
		RotorScript[] rotorScript = helicopter.GetComponentsInChildren<RotorScript>();
		// Shows the fast rotor mesh at half alpha; sharedMaterials are edited, so the change
		// reaches every user of those materials.
		foreach(RotorScript script in rotorScript)
		{
			script.ChangeColor();
			script.fast.enabled = true;
			script.slow.enabled = false;
			foreach(Material material in script.fast.sharedMaterials)
			{
				clr = material.GetColor(RotorScript.propertyName);
				clr.a = 0.5f;
				material.SetColor(RotorScript.propertyName, clr);			
			}
		}

		Light[] lights = helicopter.GetComponentsInChildren<Light>();
		foreach(Light light in lights)
		{
			light.range = 3.0f;
			light.enabled = false;
		}

		Transform MainRotor = helicopter.transform.Search("MainRotor");
		Transform TailRotor = helicopter.transform.Search("TailRotor");
		Transform FrontRotor = helicopter.transform.Search("FrontRotor");
		Transform BackRotor = helicopter.transform.Search("BackRotor");

		// helicopters nao padrão: ch47, brkano, ufo
		if(FrontRotor == null) FrontRotor = helicopter.transform.Search("RotorFront");
		if(BackRotor == null) BackRotor = helicopter.transform.Search("RotorBack");


		// ufo shoudl rotate in the opposite direction (a spawned copy is named "ufo(Clone)")
		if(helicopter.name.Split('(')[0] == "ufo") rotorSpeed = -150.0f;


		// rotors para aeronaves com mais de um (ch47, brkano, ufo)
		// remove rotação de todos os objetos exceto o principal.
		if(FrontRotor != null && MainRotor != null){
			// Reparenting makes the second rotor spin with the main one, so one RotateGameObject
			// drives both.
			FrontRotor.transform.parent = MainRotor;
			MainRotor.gameObject.AddComponent<RotateGameObject>().axisSpeed = new Vector3(0.0f, 0.0f, rotorSpeed);
		}

		if(BackRotor != null && TailRotor != null){
			BackRotor.transform.parent = TailRotor;
			TailRotor.gameObject.AddComponent<RotateGameObject>().axisSpeed = new Vector3(0.0f, 0.0f, rotorSpeed);
		}

	}
}
