/*
 * Slides a HUD panel horizontally between a visible position and an off-screen one. initPainel
 * stores the canvas size and parks the panel at minus half its width. toFront and toBack set the
 * target and enable or disable the panel's HUDScript. LateUpdate moves the panel toward the target
 * and deactivates it when it settles at a negative x.
 */
using UnityEngine;

public class HUDPainel : MonoBehaviour
{
    private Vector3 desloc;
    private Vector2 deslocRect;
    private Vector3 nextPosition;

    private RectTransform myRect;
    private Vector2 canvasSize;
    private HUDScript hudScript;

    // Use this for initialization
    private void Start()
    {
        initMyRect();
    }

    private void initMyRect()
    {
        if (myRect == null)
        {
            myRect = GetComponent<RectTransform>();
        }
    }

    public void initPainel(Vector2 canvasSize_)
    {
        canvasSize = canvasSize_;
        initMyRect();
        desloc = myRect.localPosition;
        desloc.x = -canvasSize.x / 2;
        myRect.localPosition = desloc;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if (myRect.transform.localPosition.x != nextPosition.x)
        {
            // The panel moves at 6000 units per second heading left and 3000 heading right, scaled
            // by frame time.
            float tempSpeed = myRect.localPosition.x > nextPosition.x ? 6000 : 3000;

            float deslocScroll = tempSpeed * Time.deltaTime;

            desloc = myRect.localPosition;
            desloc.x += myRect.localPosition.x > nextPosition.x ? -deslocScroll : deslocScroll;
            myRect.localPosition = desloc;

            // The panel snaps to the target once within two frame steps; at 60 fps heading right
            // the step is 50, so it snaps within 100.
            if (Mathf.Abs(myRect.transform.localPosition.x - nextPosition.x) <= deslocScroll * 2)
            {
                desloc = myRect.localPosition;
                desloc.x = nextPosition.x;
                myRect.localPosition = desloc;

                if (nextPosition.x < 0)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    public void toFront()
    {
        // Activation comes first, so LateUpdate runs and the panel can slide in.
        gameObject.SetActive(true);
        nextPosition = new Vector3(canvasSize.x / 2, 0);

        if (hudScript == null) {
            hudScript = GetComponent<HUDScript>();
        }
        hudScript.enabled = true;
    }

    public void toBack()
    {
        nextPosition = new Vector3(-canvasSize.x / 2, 0);


        if (hudScript == null)
        {
            hudScript = GetComponent<HUDScript>();
        }
        hudScript.enabled = false;
    }
}
