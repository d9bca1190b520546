/*
 * Abstract Unity component whose Start hook passes setup to the subclass's init.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class HUDScript : MonoBehaviour
{
    private void Start()
    {
        init();

    }
    public abstract void init();
}
