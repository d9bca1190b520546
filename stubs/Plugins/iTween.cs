// Stand-in for the iTween tweening plug-in: MoveTo, RotateTo, ScaleTo and PunchScale add an iTween
// component to the target that moves it toward the Hash values frame by frame (Time.deltaTime), and
// removes itself when done; CameraFadeAdd/CameraFadeTo keep a screen-fade alpha (nothing is drawn).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays each tween through an iTween component that Launch adds to the target: Update counts down
/// the delay, Begin takes the start values and stops any running tween of the same kind, and Apply
/// writes the eased value each frame until the component destroys itself. Only the argument keys
/// read in Launch and Begin take effect, and only three ease types exist, where iTween offers many
/// more options and curves. The camera fade only changes a static alpha value.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutExpo, linear, spring }

    enum Kind { Move, Rotate, Scale, Punch, Fade }

    public bool isRunning = true;

    Kind kind;
    Hashtable args;
    float time = 1f, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    bool local, started;
    Vector3 from, to;
    float fadeFrom, fadeTo;

    static GameObject cameraFade;
    static float cameraFadeAlpha;

    // Keys are kept in lower case, so "easeType" and "easetype" are the same key.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLower()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("scale", scale, "time", time)); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Punch, Hash("amount", amount, "time", time)); }

    public static GameObject CameraFadeAdd()
    {
        if (cameraFade == null)
        {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFadeAlpha = 0f;
        }
        return cameraFade;
    }

    public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("alpha", amount, "time", time)); }
    public static void CameraFadeTo(Hashtable args)
    {
        if (cameraFade != null) Launch(cameraFade, Kind.Fade, args);
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args.Contains("islocal")) tween.local = (bool)args["islocal"];
        if (args.Contains("easetype"))
        {
            object e = args["easetype"];
            tween.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
        }
    }

    void Update()
    {
        if (!isRunning) return;
        if (!started)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? MathF.Min(elapsed / time, 1f) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            isRunning = false;
            Destroy(this);
        }
    }

    // Takes the start values once any delay is over; a running tween of the same kind on the object
    // stops (a punch that is cut short hands on its rest scale).
    void Begin()
    {
        started = true;
        foreach (iTween other in gameObject.GetComponents<iTween>())
        {
            if (other == this || !other.started || !other.isRunning || other.kind != kind) continue;
            other.isRunning = false;
            if (kind == Kind.Punch) transform.localScale = other.from;
            Destroy(other);
        }
        switch (kind)
        {
            case Kind.Move:
                from = local ? transform.localPosition : transform.position;
                to = from;
                if (args.Contains("position"))
                {
                    object p = args["position"];
                    to = p is Transform ? (local ? ((Transform)p).localPosition : ((Transform)p).position) : (Vector3)p;
                }
                if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
                if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
                if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
                break;
            case Kind.Rotate:
                from = local ? transform.localEulerAngles : transform.eulerAngles;
                to = from;
                if (args.Contains("rotation")) to = (Vector3)args["rotation"];
                if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
                if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
                if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
                // The shorter way round on each axis.
                to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
                break;
            case Kind.Scale:
                from = transform.localScale;
                to = (Vector3)args["scale"];
                break;
            case Kind.Punch:
                from = transform.localScale;
                to = (Vector3)args["amount"];
                break;
            case Kind.Fade:
                fadeFrom = cameraFadeAlpha;
                fadeTo = Convert.ToSingle(args["alpha"]);
                break;
        }
    }

    void Apply(float t)
    {
        float e = Ease(t);
        switch (kind)
        {
            case Kind.Move:
                if (local) transform.localPosition = from + (to - from) * e;
                else transform.position = from + (to - from) * e;
                break;
            case Kind.Rotate:
                if (local) transform.localEulerAngles = from + (to - from) * e;
                else transform.eulerAngles = from + (to - from) * e;
                break;
            case Kind.Scale:
                transform.localScale = from + (to - from) * e;
                break;
            case Kind.Punch:
                // A swing out by the amount that dies away, ending at the rest scale.
                transform.localScale = from + to * (MathF.Sin(t * MathF.PI * 4f) * (1f - t));
                break;
            case Kind.Fade:
                cameraFadeAlpha = fadeFrom + (fadeTo - fadeFrom) * e;
                break;
        }
    }

    // The signed turn, -180..180, from angle a to angle b.
    static float Turn(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear:
                return t;
            case EaseType.spring:
                return (MathF.Sin(t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            default:
                return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
        }
    }
}
