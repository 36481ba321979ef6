// Stands in for iTween (Bob Berkebile): MoveTo, ScaleTo and ShakePosition, each run frame by frame by an iTween component on the moved object, which sends "oncomplete" and removes itself at the end.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each launch adds a component of its own that runs beside any others. Unlike iTween, no conflict
/// check stops an earlier tween of the same kind on that object.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo }

    enum Kind { Move, Scale, Shake }

    Kind kind;
    Vector3 from, to;
    float time, delay, elapsed;
    bool started;
    EaseType ease = EaseType.easeOutExpo;
    string oncomplete;

    /// <summary>Keys read: position, time, delay, easeType, oncomplete (a method name on the object).</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, (Vector3)args["position"], args); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, scale, new Hashtable { { "time", time } }); }

    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Shake, amount, new Hashtable { { "time", time }, { "easeType", EaseType.linear } }); }

    static void Launch(GameObject target, Kind kind, Vector3 to, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.to = to;
        t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        if (args.ContainsKey("easeType")) t.ease = (EaseType)args["easeType"];
        t.oncomplete = args["oncomplete"] as string;
    }

    void Update()
    {
        if (delay > 0f) { delay -= Time.deltaTime; return; }
        if (!started)
        {
            started = true;
            from = kind == Kind.Scale ? transform.localScale : transform.position;
        }
        elapsed = Mathf.Min(elapsed + Time.deltaTime, time);
        float p = time > 0f ? elapsed / time : 1f;
        switch (kind)
        {
            case Kind.Move: transform.position = Vector3.LerpUnclamped(from, to, Evaluate(p)); break;
            case Kind.Scale: transform.localScale = Vector3.LerpUnclamped(from, to, Evaluate(p)); break;
            case Kind.Shake:
                Vector3 r = new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z));
                transform.position = p < 1f ? from + r * (1f - p) : from;
                break;
        }
        if (p < 1f) return;
        Destroy(this);
        if (oncomplete != null) SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
    }

    float Evaluate(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        }
    }
}
