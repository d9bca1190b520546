using UnityEngine;

/// <summary>
/// The in-game arrow: it rides above the helicopter in play and points at helipad, the current
/// goal.
/// </summary>
public class SetaPointToMission : MonoBehaviour
{
    public GameObject helipad;
    private Transform helicopter;
    private MissionController missionController;

    // Takes MissionController.HelicopterInGame, so it is called again whenever that changes.
    public void getHelicopterAndPad()
    {
        if (missionController == null)
        {
            missionController = FindObjectOfType<MissionController>();
        }
        if (missionController != null && missionController.HelicopterInGame != null)
        {
            helicopter = missionController.HelicopterInGame.transform;
        }
    }

    void Update()
    {
        if (helicopter == null || helipad == null)
        {
            return;
        }
        // The arrow stays 3 units above the helicopter.
        transform.position = helicopter.position + Vector3.up * 3f;
        transform.LookAt(helipad.transform);
    }
}
