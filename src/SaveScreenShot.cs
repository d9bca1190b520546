using UnityEngine;
using System.IO;

public class SaveScreenShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnGUI() {
		if (GUI.Button(new Rect(10, 10, 120, 30), "Save ScreenShot")) 
		{
			// Raises quality settings to their maximum before capturing; these stay applied after
			// the captures.
			QualitySettings.antiAliasing = 8;
			QualitySettings.shadowCascades = 4;
			QualitySettings.shadowDistance = 150.0f;
			QualitySettings.shadowProjection = ShadowProjection.StableFit;
			var lights = FindObjectsOfType(typeof(Light)) as Light[];
			foreach (var o in lights)
			{
				o.shadows = LightShadows.Soft;
			}
			
			Directory.CreateDirectory("ScreenShots");
			
			// The window's own size: currentResolution is the desktop's in a window.
			int width = Screen.width, height = Screen.height;
			
			TakeScreenShot("iOS 3.5-Inch",960,640);
			TakeScreenShot("iOS 4.0-Inch",1136,640);
			TakeScreenShot("iOS 4.7-Inch",1334,750);
			// Size listed twice, so two files are written; the timestamp with ten-thousandths of a
			// second keeps names apart.
			TakeScreenShot("iOS 5.5-Inch",2208,1242);
			TakeScreenShot("iOS 5.5-Inch",2208,1242);
			TakeScreenShot("iOS iPad",2048,1536);
			TakeScreenShot("iOS iPad Pro", 2732,2048);
			TakeScreenShot("OSX Mac",2880,1800);
			TakeScreenShot("Apple TV",3840,2160);
			
			TakeScreenShot("Android Phone",1280,720);
			TakeScreenShot("Android Tablet",1600,900);
			TakeScreenShot("Android TV",1920,1080);
			TakeScreenShot("Android Resource",1024,500);
			TakeScreenShot("Android Promo",180,120);
			TakeScreenShot("Android Banner TV",320,180);

			// Returns to the window size read before the captures, windowed at 60 Hz.
			Screen.SetResolution (width, height, false, 60);	
		}		
	}

	public static string ScreenShotName(string foldername, int width, int height) {
		Directory.CreateDirectory("ScreenShots/"+foldername);
		return string.Format("ScreenShots/{0}/{1}_{2}x{3}_{4}.png", 
		                     foldername,foldername, 
		                     width, height, 
		                     System.DateTime.Now.ToString("yyyy-MM-dd___HH-mm-ss.ffff") );
	}

	public void TakeScreenShot(string foldername, int width, int height) {
		Camera.main.clearStencilAfterLightingPass = true;
		// Renders off screen at the exact store size, so the capture does not depend on the window
		// size.
		RenderTexture rt = new RenderTexture(width, height, 24);
		rt.anisoLevel = 16;
		rt.antiAliasing = 8;
		Camera.main.targetTexture = rt;
		Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, true);
		Camera.main.Render();
		// ReadPixels reads from the active render texture, so it has to be set after Render and
		// before reading.
		RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		Camera.main.targetTexture = null;
		// Detaches the texture from the camera and active slot before destroying it, so the camera
		// draws to the screen again.
		RenderTexture.active = null;
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy(screenShot);
		
		// Windowed at 10 Hz; the render above does not use this resolution.
		Screen.SetResolution(width, height, false, 10);
		
		string filename = ScreenShotName(foldername,width, height);
		System.IO.File.WriteAllBytes(filename, bytes);
		
	}

	public enum ImageFilterMode : int
	{
		Nearest = 0,
		Bilinear = 1,
		Average = 2
	}
	
	/// <summary>
	/// Resamples by mapping each destination pixel to a source point; Nearest rounds, Bilinear
	/// blends four neighbours, Average means the covered block.
	/// </summary>
	public static Texture2D ResizeTexture(Texture2D pSource, ImageFilterMode pFilterMode, int newWidth, int newHeight)
	{
		//*** Variables
		int i;
		
		//*** Get All the source pixels
		Color[] aSourceColor = pSource.GetPixels(0);
		Vector2 vSourceSize = new Vector2(pSource.width, pSource.height);
		
		//*** Calculate New Size
		float xWidth = (float)newWidth;
		float xHeight = (float)newHeight;
		
		//*** Make New
		Texture2D oNewTex = new Texture2D((int)xWidth, (int)xHeight, TextureFormat.RGBA32, false);
		
		//*** Make destination array
		int xLength = (int)xWidth * (int)xHeight;
		Color[] aColor = new Color[xLength];
		
		// Source pixels per destination pixel, e.g. 1024 to 256 gives 4, the box width used by
		// Average.
		Vector2 vPixelSize = new Vector2(vSourceSize.x / xWidth, vSourceSize.y / xHeight);
		
		//*** Loop through destination pixels and process
		Vector2 vCenter = new Vector2();
		for (i = 0; i < xLength; i++)
		{
			//*** Figure out x&y
			float xX = (float)i % xWidth;
			float xY = Mathf.Floor((float)i / xWidth);
			
			//*** Calculate Center
			vCenter.x = (xX / xWidth) * vSourceSize.x;
			vCenter.y = (xY / xHeight) * vSourceSize.y;
			
			//*** Do Based on mode
			//*** Nearest neighbour (testing)
			if(pFilterMode == ImageFilterMode.Nearest)
			{
				//*** Nearest neighbour (testing)
				// Clamped so a rounded centre on the last column or row stays inside the source image.
				vCenter.x = Mathf.Min(Mathf.Round(vCenter.x), vSourceSize.x - 1);
				vCenter.y = Mathf.Min(Mathf.Round(vCenter.y), vSourceSize.y - 1);
				
				//*** Calculate source index
				int xSourceIndex = (int)((vCenter.y * vSourceSize.x) + vCenter.x);
				
				//*** Copy Pixel
				aColor[i] = aSourceColor[xSourceIndex];
			}
			
			//*** Bilinear
			else if (pFilterMode == ImageFilterMode.Bilinear)
			{
				//*** Get Ratios
				float xRatioX = vCenter.x - Mathf.Floor(vCenter.x);
				float xRatioY = vCenter.y - Mathf.Floor(vCenter.y);
				
				//*** Get Pixel index's
				// The far neighbours are clamped to the last column and row of the source image.
				float xRight = Mathf.Min(Mathf.Ceil(vCenter.x), vSourceSize.x - 1);
				float yBottom = Mathf.Min(Mathf.Ceil(vCenter.y), vSourceSize.y - 1);
				int xIndexTL = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + Mathf.Floor(vCenter.x));
				int xIndexTR = (int)((Mathf.Floor(vCenter.y) * vSourceSize.x) + xRight);
				int xIndexBL = (int)((yBottom * vSourceSize.x) + Mathf.Floor(vCenter.x));
				int xIndexBR = (int)((yBottom * vSourceSize.x) + xRight);
				
				//*** Calculate Color
				aColor[i] = Color.Lerp(
					Color.Lerp(aSourceColor[xIndexTL], aSourceColor[xIndexTR], xRatioX),
					Color.Lerp(aSourceColor[xIndexBL], aSourceColor[xIndexBR], xRatioX),
					xRatioY);
			}
			
			//*** Average
			else if (pFilterMode == ImageFilterMode.Average)
			{
				//*** Calculate grid around point
				int xXFrom = (int)Mathf.Max(Mathf.Floor(vCenter.x - (vPixelSize.x * 0.5f)), 0);
				// Clamped so the averaging box stays inside the source image.
				int xXTo = (int)Mathf.Min(Mathf.Ceil(vCenter.x + (vPixelSize.x * 0.5f)), vSourceSize.x);
				int xYFrom = (int)Mathf.Max(Mathf.Floor(vCenter.y - (vPixelSize.y * 0.5f)), 0);
				int xYTo = (int)Mathf.Min(Mathf.Ceil(vCenter.y + (vPixelSize.y * 0.5f)), vSourceSize.y);

				//*** Loop and accumulate
				Color oColorTemp = new Color();
				float xGridCount = 0;
				for (int iy = xYFrom; iy < xYTo; iy++)
				{
					for (int ix = xXFrom; ix < xXTo; ix++)
					{

						//*** Get Color
						oColorTemp += aSourceColor[(int)(((float)iy * vSourceSize.x) + ix)];
						
						//*** Sum
						xGridCount++;
					}
				}
				
				//*** Average Color
				aColor[i] = oColorTemp / (float)xGridCount;
			}
		}
		
		//*** Set Pixels
		oNewTex.SetPixels(aColor);
		oNewTex.Apply();
		
		//*** Return
		return oNewTex;
	}
}
