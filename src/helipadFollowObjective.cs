using UnityEngine;

/// <summary>
/// Keeps a goal marker on MissionController.objetivoespecial, for the helipads that move.
/// </summary>
public class helipadFollowObjective : MonoBehaviour
{
    private MissionController missionController;

    void Start()
    {
        missionController = FindObjectOfType<MissionController>();
    }

    void Update()
    {
        if (missionController != null && missionController.objetivoespecial != null)
        {
            transform.position = missionController.objetivoespecial.transform.position;
        }
    }
}
