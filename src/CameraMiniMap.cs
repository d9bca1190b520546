/*
 * Keeps a minimap image centred on the helicopter and turned to its heading, refreshed every 0.1 s
 * through InvokeRepeating. The objective and helicopter transforms are taken from
 * MissionController once they exist there and are then kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMiniMap : MonoBehaviour {

    MissionController m;
    RectTransform mapRect, pointrect;
    public GameObject miniMap, point, compass;

    Transform compassTransform, pointTransform, miniMapTransform, objectiveTransform, helicopterTransform;

    public float offset;


    float ratiox = 0.11604664f;
    public float ratioy = 0.120471925f;


    Vector3 pos;
	// Use this for initialization
	void Start () {
        m = FindObjectOfType<MissionController>();
        mapRect = GetComponent<RectTransform>();
        pointrect = point.GetComponent<RectTransform>();

        compassTransform = compass.transform;
        pointTransform = point.transform;
        miniMapTransform = miniMap.transform;

        InvokeRepeating("updateMinimap", 0.1f, 0.1f);
	}
	
    void updateMinimap()
    {
        if (objectiveTransform == null)
        {
            if (m.objMissao0 != null)
            {
                objectiveTransform = m.objMissao0.transform;
            }
        }
        else
        {
           
        }
        if (helicopterTransform == null)
        {
            if (m.HelicopterInGame != null)
            {
                helicopterTransform = m.HelicopterInGame.transform;
            }
        }
        else
        {
            // The helicopter's world x and z map linearly onto the image's UV offset: x = 866.14
            // gives (866.14 + 30.16) / 8963 = 0.1, so uvRect.x is 0.5515; z = 1229.2 gives 0.1 +
            // 0.46152 = 0.56152.
            Rect newRect = GetComponent<RawImage>().uvRect;

            newRect.x = (helicopterTransform.position.x + 30.16f) /8963 + 0.4515f;
            newRect.y = (helicopterTransform.position.z + 14) / 12432 + 0.46152f;

            GetComponent<RawImage>().uvRect = newRect;
            
            
            
            // Compass and map both roll by the helicopter's yaw, so the map turns with its
            // heading.
            compass.transform.rotation = Quaternion.Euler(0f, 0f, helicopterTransform.eulerAngles.y);
            miniMap.transform.rotation = Quaternion.Euler(0f, 0f, helicopterTransform.eulerAngles.y);

            
        }

    }
}
