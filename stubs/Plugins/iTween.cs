// Stand-in for the iTween animation plug-in and its iTweenEvent (outside code, no registry serves it):
// a tween is a component on its target that runs for its "time" (after its "delay") on the frame
// loop, linearly, and then sends its "oncomplete" message to its "oncompletetarget".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { ScaleTo, MoveBy, ShakeScale }

    Kind kind;
    Hashtable args;
    Vector3 from, to;
    float time = 1f, delay, elapsed;

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.ScaleTo, args);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.MoveBy, args);
    }

    /// <summary>Shakes the scale by up to amount, settling back over time.</summary>
    public static void ShakeScale(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.ShakeScale, new Hashtable { { "amount", amount }, { "time", time } });
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
    }

    Vector3 Value(string key, Vector3 fallback)
    {
        if (args[key] is Vector3 v) return v;
        if (args.ContainsKey("x")) fallback.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) fallback.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) fallback.z = Convert.ToSingle(args["z"]);
        return fallback;
    }

    void Start()
    {
        from = kind == Kind.MoveBy ? transform.localPosition : transform.localScale;
        to = kind == Kind.ScaleTo ? Value("scale", from) : from + Value("amount", Vector3.zero);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float p = time > 0f ? Mathf.Min(1f, (elapsed - delay) / time) : 1f;
        if (kind == Kind.ShakeScale)
            transform.localScale = p < 1f ? from + (to - from) * ((1f - p) * (Time.frameCount % 2 == 0 ? 1f : -1f)) : from;
        else if (kind == Kind.MoveBy)
            transform.localPosition = from + (to - from) * p;
        else
            transform.localScale = from + (to - from) * p;
        if (p < 1f) return;
        Destroy(this);
        if (args["oncomplete"] is string message)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>A named tween set up on an object: its kind and its values ("time", "scale", "x", "oncomplete", ...).</summary>
public class iTweenEvent : MonoBehaviour
{
    public enum TweenType { ScaleTo, MoveBy }

    public string tweenName = string.Empty;
    public TweenType type;
    public Dictionary<string, object> Values = new Dictionary<string, object>();
}
