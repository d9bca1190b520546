/*
 * On start, puts a randomly chosen entry of materials into the first material slot of mainCar's
 * renderer.
 */
using UnityEngine;

public class RandomCarMaterial : MonoBehaviour
{
    public Material[] materials;
    public GameObject mainCar;
    public int matIndex;

    // Use this for initialization
    void Start()
    {
        int randomMat = Random.Range(0, materials.Length);
        Renderer carRenderer = mainCar.GetComponent<Renderer>();
        // Renderer.materials returns a copy, so the edited array must be assigned back.
        Material[] carMaterials = carRenderer.materials;
        carMaterials[0] = materials[randomMat];
        carRenderer.materials = carMaterials;
    }


    // Update is called once per frame
    void Update()
    {
    }

}
