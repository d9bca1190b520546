/*
 * Runs in edit mode as well as play mode. Ticking executar strips the first "-mc" from the name of
 * each GameObject that has a MeshRenderer, then clears the flag so only one pass runs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FindBoxColider : MonoBehaviour {

    public bool executar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (executar)
        {
            executar = false;

            int added = 0;
            int noAdded = 0;

            MeshRenderer[] allMeshComponents = (MeshRenderer[])FindObjectsOfType(typeof(MeshRenderer));
            for (int i = 0; i < allMeshComponents.Length; i++)
            {
                // IndexOf > 0 skips names that start with "-mc": "Rock-mc" becomes "Rock", while
                // "-mcRock" is left as it is.
                if (allMeshComponents[i].gameObject.name.IndexOf("-mc") > 0)
                {
                    allMeshComponents[i].gameObject.name = allMeshComponents[i].gameObject.name.Remove(allMeshComponents[i].gameObject.name.IndexOf("-mc"), 3);
                }    
            }
            Debug.Log("Added: " + added + " No Added: " + noAdded);
        }
	}
}
