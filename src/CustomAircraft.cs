/*
 * Serializable record of one aircraft's prefab name, source and parallel livery arrays.
 */
using UnityEngine;

[System.Serializable]
public class CustomAircraft {
    public string prefabName;
    public bool fromResources;
    public string[] listOfLabels;
    public string[] listOfLiveryIcons;
    public string[] listOfLiveryTexture;
}
