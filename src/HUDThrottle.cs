/*
 * Mirrors the throttle slider on a lever graphic and runs a two-step first-launch tutorial. Start
 * polls for the Aircraft and flags Windows 10 and macOS builds, which swap the tilt hint image and
 * skip its rocking. Once the aircraft is found, updateThrottle runs every 0.1 s and, if the
 * tutorial is pending, TutorialFirst animates the throttle hint. The first throttle move above 0.1
 * hides that hint and starts the tilt step or finishes the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDThrottle : MonoBehaviour
{
    public Sprite throttle1, lever1 ;
    public Image barLever1, lever, throttleBkg;
    public Slider slider;
    private Aircraft aircraft;
    private Vector3 leverFirstPosition, leverFirstScale, desloc;
    private HUDEngine engineHud;
    private ChopperController chopperController;
    public GameObject PhantonTutorial;
	public GameObject GyroTuto;

    /// <summary>
    /// Set after the first TutorialFirst run, so later runs drop the hint back down before
    /// animating it up.
    /// </summary>
    private bool execute;
    /// <summary>
    /// True once the throttle step is done or skipped, so updateThrottle ends that step only once.
    /// </summary>
    private bool onetime;

	/// <summary>
	/// Which way the tilt hint rotates on the next Tuto2 call.
	/// </summary>
	private bool stateanim;

    public Sprite gyroImage;
    private bool ispc;

    private void Start()
    {

        InvokeRepeating("findAircraft", 0.2f, 0.2f);
        if(PublishSettingsController.publishingPlatform.platformFamily==PublishingPlatform.PlatformFamily.Windows10 || PublishSettingsController.publishingPlatform.platformFamily == PublishingPlatform.PlatformFamily.AppleMacOSX)
        {
            GyroTuto.GetComponent<Image>().sprite = gyroImage;
            ispc = true;

        }
    }

    private void findAircraft()
    {
        aircraft = FindObjectOfType<Aircraft>();

        if (aircraft != null)
        {
            engineHud = FindObjectOfType<HUDEngine>();
            chopperController = aircraft.GetComponent<ChopperController>();
            int numberOfEngines = 1;

            // The bar's starting position and scale are read once and serve as the base for
            // updateThrottle.
            leverFirstPosition = barLever1.rectTransform.localPosition;

            throttleBkg.sprite = throttle1;
            lever.sprite = lever1;
            leverFirstScale = barLever1.rectTransform.localScale;

            throttleBkg.SetNativeSize();
            lever.SetNativeSize();

            
            InvokeRepeating("updateThrottle", 0.1f, 0.1f);
            CancelInvoke("findAircraft");

            // The tutorial runs until the "Tutorialok" preference is set, which Tuto2 does, or
            // updateThrottle when there is no tilt control to teach.
            if (PlayerPrefs.GetInt("Tutorialok") == 0)
            {
                InvokeRepeating("TutorialFirst", 0.5f, 2.5f);
            }
            else
            {
                onetime = true;

                PhantonTutorial.SetActive(false);
                GyroTuto.SetActive(false);
            }
           
        }

      
        
    }

    void TutorialFirst()
    {
        if (execute)
        {
            // Each run after the first drops the hint 360 units and tweens it back up over 2 s,
            // repeating every 2.5 s.
            PhantonTutorial.transform.position = new Vector3(PhantonTutorial.transform.position.x, PhantonTutorial.transform.position.y - 360, PhantonTutorial.transform.position.z);
        }
        iTween.MoveTo(PhantonTutorial, iTween.Hash("y", PhantonTutorial.transform.position.y + 360, "time", 2, "easeType", "linear"));
        

        execute = true;
    }

	void Tuto2()
	{
		// On other platforms the tilt hint rocks between 15 and -15 degrees on alternate calls;
		// desktop builds leave it still.
		if (!stateanim && !ispc) {
			iTween.RotateTo (GyroTuto, iTween.Hash ("z", 15f, "time", 1.5f, "easeType", "linear"));
			stateanim = true;
		} else if (stateanim && !ispc) {
			iTween.RotateTo (GyroTuto, iTween.Hash ("z", -15f, "time", 1.5f, "easeType", "linear"));
			stateanim = false;
		}
        // Any yaw, roll or pitch input beyond 0.2 either way completes the tutorial: the hint is
        // hidden, the preference is saved and the loop stops.
        if(chopperController.yawInput > 0.2f || chopperController.rollInput > 0.2f || chopperController.pitchInput > 0.2f || chopperController.yawInput < -0.2f || chopperController.rollInput < -0.2f || chopperController.pitchInput < -0.2F)
        {
            GyroTuto.SetActive(false);
            PlayerPrefs.SetInt("Tutorialok", 1);
            CancelInvoke("Tuto2");
        }

    }

    private void updateThrottle()
    {

		// The lever shrinks as throttle rises, so a slider value of 1 gives a scale of 0.7 and 0
		// gives 1.
		desloc = lever.rectTransform.localScale;
        desloc.x = 1 - slider.value * 0.3f;
        desloc.y = 1 - slider.value * 0.3f;
        lever.rectTransform.localScale = desloc;

        desloc = barLever1.rectTransform.anchoredPosition;
        desloc.x = leverFirstPosition.x + 0 * (1 - slider.value) ;
        barLever1.rectTransform.anchoredPosition = desloc;
        // The bar widens by 0.3 times the unused throttle, and its height follows the slider. At
        // 0.5 the width is the original plus 0.15 and the height is halved.
        desloc = barLever1.rectTransform.localScale;
        desloc.x = leverFirstScale.x + (1 - slider.value) * 0.3f;
        desloc.y = leverFirstScale.y * slider.value;

        barLever1.rectTransform.localScale = desloc;

        int enginesUp = 0;

        // The HUDEngine is looked up again on each tick until one is found.
        if (engineHud)
        {
            enginesUp = engineHud.engineOn[0] ? enginesUp + 1 : enginesUp;
        }
        else
        {
            engineHud = FindObjectOfType<HUDEngine>();
        }

        float divisor = 1;
        float number = enginesUp == 0 ? 0 : divisor * enginesUp;

        // The first time the throttle passes 0.1, the throttle hint ends. If the "Control"
        // preference is 0 the tilt step begins; otherwise the tutorial is marked complete.
        if (slider.value > 0.1f && !onetime)
        {
            
                CancelInvoke("TutorialFirst");
                onetime = true;
                PhantonTutorial.SetActive(false);
            if (PlayerPrefs.GetInt("Control") == 0)
            {
                GyroTuto.SetActive(true);
				InvokeRepeating("Tuto2",0.5f,2f);
            }
            else
            {
                PlayerPrefs.SetInt("Tutorialok", 1);
            }
        }
    }
}
