/*
 * Holds public static strings that name aircraft model parts, lights, cockpit instruments and
 * cockpit controls. Most part, light and control names begin with "[", and all of those except
 * RUDDER lack a closing "]". The cockpit instrument names and a few part names have no bracket at
 * all. The fields are static and not readonly, so any code can reassign them at runtime.
 */
using UnityEngine;

public class BuilderVARIABLES : MonoBehaviour
{
    //Part of aircraft
    public static string AILERON_LEFT = "[AILERON_LEFT_X";
    public static string AILERON_RIGHT = "[AILERON_RIGHT_X";
    public static string ELEVATOR_LEFT = "[ELEVATOR_LEFT_X";
    public static string ELEVATOR_RIGHT = "[ELEVATOR_RIGHT_X";
    /// <summary>
    /// The only entry that ends with a closing "]".
    /// </summary>
    public static string RUDDER = "[RUDDER_X]";
    public static string SPOILER_LEFT = "[SPOILER_LEFT_X";
    public static string SPOILER_RIGHT = "[SPOILER_RIGHT_X";
    public static string FLAPS_RIGHT = "[FLAPS_RIGHT_X";
    public static string FLAPS_LEFT = "[FLAPS_LEFT_X";
    /// <summary>
    /// A single "[" character, which is also the first character of every bracketed name in this
    /// class.
    /// </summary>
    public static string MESH_REMOVE = "[";
    public static string ENGINE_LEFT = "[ENGINE_LEFT_X";
    public static string ENGINE_RIGHT = "[ENGINE_RIGHT_X";
    public static string WHEEL_MAIN_LEFT = "[WHEEL_MAIN_LEFT";
    public static string WHEEL_MAIN_RIGHT = "[WHEEL_MAIN_RIGHT";
    public static string WHEEL_MAIN_FRONT = "[WHEEL_MAIN_FRONT";
    /// <summary>
    /// WHEEL_red holds a string that differs from WHEEL in its fourth letter, so a text test for
    /// one does not match the other.
    /// </summary>
    public static string WHEEL = "WHEEL";
    public static string WHEEL_red = "WHELL";
    public static string USIM_WHEEL_PIVOT_FRONT = "[USIM_WHEEL_PIVOT_FRONT";
    public static string USIM_WHEEL_PIVOT_LEFT = "[USIM_WHEEL_PIVOT_LEFT";
    public static string USIM_WHEEL_PIVOT_RIGHT = "[USIM_WHEEL_PIVOT_RIGHT";
    public static string AIRCRAFT_COLLIDER = "[COLLIDER";
    public static string PIVOT_CENTER_OF_GRAVITY = "[PIVOT_CENTER_OF_GRAVITY";
    public static string BONECENTRAL = "[BONECENTRAL";
    public static string CAMERA_PILOT_HEAD = "[CAMERA_PILOT_HEAD";
    /// <summary>
    /// CABINE is a prefix of CABINE_LOW, so a substring or prefix test for CABINE is also true for
    /// CABINE_LOW names.
    /// </summary>
    public static string CABINE = "CABINE";
    public static string CABINE_LOW = "CABINE_LOW";
    //Light -------------------------------------
    public static string LIGHT_GREEN = "[LIGHT_GREEN";
    public static string LIGHT_RED = "[LIGHT_RED";
    public static string LIGHT_TRANSPONDER = "[LIGHT_TRANSPONDER";
    public static string LIGHT_WHITE = "[LIGHT_WHITE";
    public static string LIGHT_FAROL = "[LIGHT_FAROL";
    public static string LIGHT_BLINK = "[LIGHT_BLINK";

    //Cockpit Electronic  -------------------------------------
    public static string BOEING_ALT_SPEED = "BOEING_ALT_SPEED";
    public static string BOEING_COMPASS = "BOEING_COMPASS";
    public static string BOEING_DIGITAL = "BOEING_DIGITAL";
    public static string BOEING_ENGINE = "BOEING_ENGINE";
    public static string BOEING_RADIO = "BOEING_RADIO";
    public static string CSA_ALTIMETER = "CSA_ALTIMETER";
    public static string CSA_COMPASS = "CSA_COMPASS";
    public static string CSA_VERTICAL = "CSA_VERTICAL";
    public static string CSA_COMPASS_MINI = "CSA_COMPASS_MINI";
    public static string CSA_INC = "CSA_INC";
    public static string CSA_ROLL = "CSA_ROLL";
    public static string CSA_SPEED = "CSA_SPEED";
    public static string LEARJET_ALT_SPEED = "LEARJET_ALT_SPEED";
    public static string LEARJET_GPS_ENGINE = "LEARJET_GPS_ENGINE";

    /// <summary>
    /// Joystick and lever names use the "[" prefix again, while GLASS does not.
    /// </summary>
    public static string JOYSTICK_BASE = "[JOYSTICK_BASE";
    public static string JOYSTICK_TURN = "[JOYSTICK_TURN";
    public static string LEVER_THROTTLE = "[LEVER_THROTTLE";
    public static string LEVER_SPEED_BREAK = "[LEVER_SPEED_BREAK";
    public static string LEVER_GEAR = "[LEVER_GEAR";
    public static string LEVER_FLAP = "[LEVER_FLAP";
    public static string GLASS = "GLASS";
    
}
