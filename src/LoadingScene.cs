/*
 * Pauses the game, darkens the screen and mutes audio, then loads the game scene asynchronously at
 * low background priority, showing its progress as a whole percentage each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LoadingScene : MonoBehaviour 
{
	public static string SceneToLoad = string.Empty;
	public TextMesh completion;
	private float percent;

	public static string debugger = string.Empty;
	private static float lastPercent;
	public Transform ajaxLoading;

	private AsyncOperation asyncOperation = null;
	public float maxXScale = 32f;

	// Use this for initialization
	IEnumerator Start ()
	{
		PelroVex.PauseGame();
		ScreenFade.FullDark();
		ScreenFade.SetDepth(99);
		AudioListener.pause = true;
		
		lastPercent = 0;
		SceneToLoad = "GameScene";
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		asyncOperation = Application.LoadLevelAsync(SceneToLoad);
		while (!asyncOperation.isDone) 
		{
			percent = asyncOperation.progress;
			// Keeps the shown value from dropping below the previous frame's; lastPercent is
			// static, so it is reset to zero before each load.
			percent = percent < lastPercent?  lastPercent : percent;
			// Truncates rather than rounds, so progress 0.456 shows " 45 %".
			completion.text = " " + (int)(percent*100) + " %";
			float actualScale = maxXScale * percent;
			lastPercent = percent;
			yield return null;
		}
		

		// Wait until the last operation fully loads to return anything
		yield return asyncOperation;
	}
	
	void FixedUpdate ()
	{
	}

    private void Garbage()
    {
        System.GC.Collect();
    }
}
