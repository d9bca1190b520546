using UnityEngine;

public class ColisorTrigger : MonoBehaviour {
    [HideInInspector]
    public GameObject toFollow; //Objeto que a esfera vai seguir

    SphereCollider colisor; //colisor da esfera
    float maxRadius; //em alguns casos precisamos saber o tamanho máximo do helicoptero para não ajustar exageradamente o tamnaho da esfera

    // Use this for initialization
    void Start()
    {
        // All ObjectHideWhenFar objects start with status false, before the sphere follows
        // anything.
        ObjectHideWhenFar[] todosAsesferas = FindObjectsOfType<ObjectHideWhenFar>();
        for (int i = 0; i < todosAsesferas.Length; i++)
        {
            todosAsesferas[i].setStatus(false);
        }
        colisor = gameObject.GetComponent<SphereCollider>();
    }

    void atualizarPosicao()
    {
        transform.position = toFollow.transform.position;
        colisor.radius = maxRadius;
    }

    public void changeObjectToFollow(GameObject toFollowNow, float radius)
    {
        // Cancelling first keeps a single repeating update after a target change.
        CancelInvoke("atualizarPosicao");
        toFollow = toFollowNow;
        maxRadius = radius;
        // The first reposition comes after one second, then every 0.1 s. The radius is reset on
        // each tick.
        InvokeRepeating("atualizarPosicao", 1, 0.1f);
    }
}
