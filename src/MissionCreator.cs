/*
 * Writes mission description text files under Assets/Resources/Missions, one folder per aircraft
 * and mission style. For each aircraft in MenuController's TrueFlyHeli list and each name in
 * StyleMissions, createMissions picks a 20-entry mode list. It shuffles that list unless the style
 * is free and passes it to GenerateMissionText. GenerateMissionText builds one key=value text per
 * entry, drawing start and end helipads and mode-specific indexes against MissionController's
 * point arrays, and saves it as Mission_<n>.txt. Start must run before createMissions, because
 * both controllers are looked up there.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class MissionCreator : MonoBehaviour
{
    private MenuController menucontroller;

    public string nomeHelicoptero;

    /// <summary>
    /// Candidate start and end pads, and the index here is the number written after Helipad0. It
    /// needs at least two entries, or the end-pad loop never ends.
    /// </summary>
    public GameObject[] helipoints;

    /// <summary>
    /// RescueVictim missions start and end here. It must also be an element of helipoints, or
    /// IndexOf returns -1 and the file reads Helipad0-1.
    /// </summary>
    public GameObject hospitalHelipad;

    /// <summary>
    /// Style names matched in createMissions are free, army, coastguard, transport and tvnews, and
    /// any other name gets the tour list. Each name is also a folder name and the MISSION_STYLE
    /// value.
    /// </summary>
    public string[] StyleMissions;

    public string[] helpadsNames;

    public GameObject holofoteFinal;

    GameObject holofoteFinalInstanciado;

    GameObject helicopteroIntanciado;

    public int indiceHelicoptero;

    int padInicial;

    int padFinal;

    bool gameFinished = false;

    MissionController missionController;

    /// <summary>
    /// Every list holds twenty entries, and an entry's position becomes its mission number, so a
    /// mode listed more often gets more missions.
    /// </summary>
    MissionModes[] freeModeMissions = { MissionModes.FlyRisky, MissionModes.TransportParachute, MissionModes.TransportPresident, MissionModes.ExtinguishFire,
                                        MissionModes.BombTransport, MissionModes.FlyBlimp, MissionModes.CoverGTA, MissionModes.InspectBoat,
                                        MissionModes.TransportCargo, MissionModes.FilmTornado, MissionModes.SearchObject, MissionModes.FlyRisky,
                                        MissionModes.FlyBlimp, MissionModes.TransportParachute, MissionModes.BombTransport, MissionModes.InspectBoat,
                                        MissionModes.ExtinguishFire, MissionModes.TransportCargo, MissionModes.TransportVIP, MissionModes.CompleteTour
                                      };

    MissionModes[] armyModeMissionsCombat = {MissionModes.BombTransport,MissionModes.BombTransport,MissionModes.BombTransport,MissionModes.BombTransport,MissionModes.BombTransport,
                                      MissionModes.DestroyBase,MissionModes.DestroyBase,MissionModes.DestroyBase,MissionModes.DestroyBase,MissionModes.DestroyBase,
                                      MissionModes.DestroyBalloon, MissionModes.DestroyBalloon, MissionModes.DestroyBalloon, MissionModes.DestroyBalloon, MissionModes.DestroyBalloon,
                                      MissionModes.DestroyCar, MissionModes.DestroyCar, MissionModes.DestroyCar, MissionModes.DestroyCar, MissionModes.DestroyCar
                                     };

    MissionModes[] armyModeMissionsNonCombat = new MissionModes[20];


    MissionModes[] coastGuardMissions = { MissionModes.ExtinguishFire , MissionModes.ExtinguishFire, MissionModes.ExtinguishFire, MissionModes.ExtinguishFire, MissionModes.ExtinguishFire,
                                          MissionModes.RescueVictim,MissionModes.RescueVictim,MissionModes.RescueVictim,MissionModes.RescueVictim,MissionModes.RescueVictim,
                                          MissionModes.SearchObject, MissionModes.SearchObject, MissionModes.SearchObject, MissionModes.SearchObject, MissionModes.SearchObject,
                                          MissionModes.InspectBoat, MissionModes.InspectBoat, MissionModes.InspectBoat, MissionModes.InspectBoat, MissionModes.InspectBoat
                                        };

    MissionModes[] transportMissions = { MissionModes.TransportCargo, MissionModes.TransportCargo, MissionModes.TransportCargo, MissionModes.TransportCargo, MissionModes.TransportCargo,
                                         MissionModes.TransportParachute, MissionModes.TransportParachute, MissionModes.TransportParachute, MissionModes.TransportParachute, MissionModes.TransportParachute,
                                         MissionModes.TransportVIP, MissionModes.TransportVIP, MissionModes.TransportVIP, MissionModes.TransportVIP, MissionModes.TransportVIP,
                                         MissionModes.TransportPresident, MissionModes.TransportPresident, MissionModes.TransportPresident, MissionModes.TransportPresident, MissionModes.TransportPresident};

    MissionModes[] tvNewsMissions = {MissionModes.FilmTornado, MissionModes.FilmTornado, MissionModes.FilmTornado, MissionModes.FilmTornado, MissionModes.FilmTornado,
                                     MissionModes.FilmTornado, MissionModes.FilmTornado, MissionModes.FilmTornado, MissionModes.FilmTornado, MissionModes.FilmTornado,
                                     MissionModes.CoverGTA, MissionModes.CoverGTA, MissionModes.CoverGTA, MissionModes.CoverGTA, MissionModes.CoverGTA,
                                     MissionModes.CoverGTA, MissionModes.CoverGTA, MissionModes.CoverGTA, MissionModes.CoverGTA, MissionModes.CoverGTA
                                    };

    MissionModes[] tourMissions = {MissionModes.CompleteTour, MissionModes.CompleteTour, MissionModes.CompleteTour, MissionModes.CompleteTour, MissionModes.CompleteTour,
                                   MissionModes.CompleteTour, MissionModes.FlyBlimp, MissionModes.FlyBlimp, MissionModes.FlyBlimp, MissionModes.FlyBlimp,
                                   MissionModes.FlyBlimp, MissionModes.FlyBlimp, MissionModes.FlyBlimp, MissionModes.FlyRisky, MissionModes.FlyRisky,
                                   MissionModes.FlyRisky, MissionModes.FlyRisky, MissionModes.FlyRisky, MissionModes.FlyRisky, MissionModes.FlyRisky
                                  };

    public static bool alreadyTakeOff = false;

    // Use this for initialization
    void Start()
    {
        // Both lookups happen only here, so calling createMissions before Start dereferences a
        // null menucontroller.
        menucontroller = GameObject.FindObjectOfType<MenuController>();
        missionController = GameObject.FindObjectOfType<MissionController>();
    }

    /// <summary>
    /// Aircraft form the outer loop, so all styles of one aircraft are written before the next
    /// aircraft. Each aircraft and style pair rewrites its twenty files.
    /// </summary>
    public void createMissions()
    {
        Debug.Log("creating missions");
        // With an army style present, every TrueFlyHeli entry needs an AircraftInfo component. The
        // entry's name also names its folder and the NAME_HEL value.
        for (int i = 0; i < menucontroller.TrueFlyHeli.Length; i++)
        {
            for (int j = 0; j < StyleMissions.Length; j++)
            {
                MissionModes[] currMissions;
                if (StyleMissions[j] == "free") currMissions = freeModeMissions;
                else if (StyleMissions[j] == "army")
                {
                    // Only Army aircraft get the combat list; every other category gets the
                    // non-combat one.
                    if (menucontroller.TrueFlyHeli[i].GetComponent<AircraftInfo>().aircraftCategory == AircraftCategory.Army)
                        currMissions = armyModeMissionsCombat;
                    else
                        currMissions = armyModeMissionsNonCombat;
                }
                else if (StyleMissions[j] == "coastguard") currMissions = coastGuardMissions;
                else if (StyleMissions[j] == "transport") currMissions = transportMissions;
                else if (StyleMissions[j] == "tvnews") currMissions = tvNewsMissions;
                else currMissions = tourMissions;

                // The free style skips reseeding and shuffling, so its missions keep the listed
                // order. Its pad and point draws continue from whatever state the previous style
                // left in the generator.
                if (StyleMissions[j] != "free")
                {
                    // Reseeding with 10 before every shuffle makes the shuffle and the draws in
                    // GenerateMissionText repeat identically. Two aircraft given the same list in
                    // the same style therefore get the same order, pads and positions.
                    Random.seed = 10;
                    List<MissionModes> missionModeArray = currMissions.ToList<MissionModes>();
                    // Each entry draws one random key, once, and the entries are ordered by it: a
                    // consistent order that shuffles them evenly.
                    missionModeArray = missionModeArray.OrderBy(m => Random.value).ToList();
                    currMissions = missionModeArray.ToArray();
                }

                GenerateMissionText(i, j, currMissions);
            }
        }

        Debug.Log("TERMINOU DE GERAR AS MISSOES");
    }

    /// <summary>
    /// Builds and writes one file per entry of missions, using the entry's index as its mission
    /// number. currentHelicopter and currentMode index TrueFlyHeli and StyleMissions.
    /// </summary>
    void GenerateMissionText(int currentHelicopter, int currentMode, MissionModes[] missions)
    {
        for (int i = 0; i < missions.Length; i++)
        {
            // A file opens with lines such as NAME_HEL=<aircraft name>, MISSION_STYLE=army,
            // MISSION_NUMBER=3 and MISSION_MODE=DestroyBase, one pair per line.
            string text = "NAME_HEL=" + menucontroller.TrueFlyHeli[currentHelicopter].name + "\n";
            text += "MISSION_STYLE=" + StyleMissions[currentMode] + "\n";
            text += "MISSION_NUMBER=" + i + "\n";
            text += "MISSION_MODE=" + missions[i].ToString() + "\n";

            // Unity's integer Random.Range excludes its upper bound, so with 5 helipoints this
            // gives 0 to 4.
            int padInicial = Random.Range(0, helipoints.Length);
            int padFinal;

            // Rescue missions start and end on the hospital pad and replace the start just drawn.
            // That draw still advances the generator.
            if (missions[i] == MissionModes.RescueVictim)
            {
                padInicial = helipoints.ToList<GameObject>().IndexOf(hospitalHelipad);
                padFinal = padInicial;
            }
            else
            {
                // Redraws until the end pad differs from the start. With 5 pads each try succeeds
                // four times in five, but with a single pad the loop never ends.
                do
                {
                    padFinal = Random.Range(0, helipoints.Length);

                } while (padInicial == padFinal);
            }

            // The index is appended to a fixed Helipad0 prefix, so index 3 gives Helipad03 and
            // index 12 gives Helipad012.
            text += "FROM_HELIPAD=Helipad0" + padInicial + "\n";
            text += "TO_HELIPAD=Helipad0" + padFinal + "\n";

            // One slot by default, and cases that need more replace the array. Each slot becomes
            // one MISSION_POSITION line, in order.
            int[] missionPositions = new int[1];

            switch (missions[i])
            {
                case MissionModes.BombTransport:
                    missionPositions = new int[2];

                    // Slot 0 indexes WaterPoints and slot 1 indexes RescuePoints, so the two
                    // values come from different ranges.
                    missionPositions[0] = Random.Range(0, missionController.WaterPoints.Length);
                    missionPositions[1] = Random.Range(0, missionController.RescuePoints.Length);

                    break;

                case MissionModes.TransportCargo:
                    missionPositions = new int[2];

                    missionPositions[0] = Random.Range(0, missionController.RescuePoints.Length);
                    // Needs at least two RescuePoints, or this redraw never stops.
                    do
                    {
                        missionPositions[1] = Random.Range(0, missionController.RescuePoints.Length);
                    } while (missionPositions[0] == missionPositions[1]);

                    break;

                case MissionModes.InspectBoat:
                case MissionModes.SearchObject:
                case MissionModes.RescueVictim:
                    missionPositions[0] = Random.Range(0, missionController.WaterPoints.Length);
                    break;

                case MissionModes.CompleteTour:
                    // The integer Range(2, 5) gives 2, 3 or 4 stops.
                    missionPositions = new int[Random.Range(2, 5)];

                    // Filling with -1 first marks the unfilled slots, which
                    // HasDuplicateNonNegative ignores, so only stops already chosen count as
                    // clashes. For example, with [7, -1, -1], drawing 7 for slot 1 repeats, while
                    // drawing 2 gives [7, 2, -1].
                    for (int j = 0; j < missionPositions.Length; j++)
                    {
                        missionPositions[j] = -1;
                    }

                    for (int j = 0; j < missionPositions.Length; j++)
                    {
                        // Needs at least as many RescuePoints as stops, or some redraw never ends.
                        do
                        {
                            missionPositions[j] = Random.Range(0, missionController.RescuePoints.Length);
                        } while (HasDuplicateNonNegative(missionPositions));
                    } 

                    break;

                case MissionModes.TransportParachute:
                case MissionModes.FlyBlimp:
                case MissionModes.ExtinguishFire:
                case MissionModes.DestroyBase:
                case MissionModes.DestroyBalloon:
                    missionPositions[0] = Random.Range(0, missionController.RescuePoints.Length);
                    break;

                case MissionModes.CoverGTA:
                case MissionModes.DestroyCar:
                    missionPositions[0] = Random.Range(0, missionController.RescuePoints.Length);
                    break;

                case MissionModes.FlyRisky:
                    missionPositions[0] = Random.Range(0, missionController.HardPoints.Length);
                    break;

                case MissionModes.FilmTornado:
                    // The index spans both arrays together, so with 6 water points and 10 rescue
                    // points it runs from 0 to 15.
                    missionPositions[0] = Random.Range(0, missionController.WaterPoints.Length + missionController.RescuePoints.Length);
                    break;

                case MissionModes.TransportVIP:
                case MissionModes.TransportPresident:
                    // These modes store the destination pad index rather than a point index.
                    missionPositions[0] = padFinal;
                    break;

                default:
                    // A mode not listed above is logged and still written, with the end pad as its
                    // position.
                    Debug.LogError("Tipo " + missions[i] + " nao esperado !");
                    missionPositions[0] = padFinal;
                    break;
            }

            for (int j = 0; j < missionPositions.Length; j++)
            {
                text += "MISSION_POSITION=" + missionPositions[j].ToString() + "\n";
            }

            string missionNumber = i.ToString();

            // Folders are checked only before the first file of this aircraft and style, because
            // the remaining files go into the same folder.
            if (i == 0)
            {
                if (!Directory.Exists("Assets/Resources/Missions"))
                {
                    Directory.CreateDirectory("Assets/Resources/Missions");
                }

                if (!Directory.Exists("Assets/Resources/Missions/" + menucontroller.TrueFlyHeli[currentHelicopter].name.ToLower()))
                {
                    Directory.CreateDirectory("Assets/Resources/Missions/" + menucontroller.TrueFlyHeli[currentHelicopter].name.ToLower());
                }

                if (!Directory.Exists("Assets/Resources/Missions/" + menucontroller.TrueFlyHeli[currentHelicopter].name + "/" + StyleMissions[currentMode]))
                {
                    Directory.CreateDirectory("Assets/Resources/Missions/" + menucontroller.TrueFlyHeli[currentHelicopter].name + "/" + StyleMissions[currentMode]);
                }
            }

            // WriteAllText replaces any existing file, so a rerun regenerates every mission in
            // place. The relative path resolves against the process's working directory.
            File.WriteAllText("Assets/Resources/Missions/" + menucontroller.TrueFlyHeli[currentHelicopter].name + "/" + StyleMissions[currentMode] + "/Mission_" + missionNumber + ".txt", text);
        }
    }

    /// <summary>
    /// Returns true when two different positions hold the same value other than -1, comparing every
    /// ordered pair, so n entries cost n*n checks. For example, [4, -1, -1] gives false and [4, 4,
    /// -1] gives true.
    /// </summary>
    bool HasDuplicateNonNegative(int[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            for (int j = 0; j < array.Length; j++)
            {
                if (i != j && array[i] != -1 && array[i] == array[j])
                    return true;
            }
        }

        return false;
    }
}
