using UnityEngine;

/// <summary>
/// Empty cockpit info component; Start and Update do nothing.
/// </summary>
public class InfosOnCockPit : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
        
	}
	
	// Update is called once per frame
	void Update ()
	{
        
    }
}
