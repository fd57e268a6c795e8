// Replacement for iTween (a tweening library that no registry serves): only what the scripts call.
// A tween is a script on the moved object: each frame it moves or scales it by Time.deltaTime (so a
// timeScale of 0 holds it), lands on the target, then sends oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCirc, easeOutQuint }

    bool scale, local;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    // x and y are the target values; an axis not given stays. speed gives the duration as distance / speed.
    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.from = tween.Current();
        tween.to = tween.from;
        if (args.ContainsKey("x"))
        {
            tween.to.x = Convert.ToSingle(args["x"]);
        }
        if (args.ContainsKey("y"))
        {
            tween.to.y = Convert.ToSingle(args["y"]);
        }
        Vector3 d = tween.to - tween.from;
        tween.duration = args.ContainsKey("speed") ? (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / Convert.ToSingle(args["speed"]) : Convert.ToSingle(args["time"]);
        tween.ease = (EaseType)args["easetype"];
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
    }

    Vector3 Current()
    {
        return scale ? transform.localScale : local ? transform.localPosition : transform.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
        Vector3 v = p >= 1 ? to : from + (to - from) * Ease(p);
        if (scale)
        {
            transform.localScale = v;
        }
        else if (local)
        {
            transform.localPosition = v;
        }
        else
        {
            transform.position = v;
        }
        if (p >= 1)
        {
            Destroy(this);
            if (!string.IsNullOrEmpty(oncomplete))
            {
                oncompletetarget.SendMessage(oncomplete);
            }
        }
    }

    float Ease(float p)
    {
        if (ease == EaseType.easeOutCirc)
        {
            return (float)Math.Sqrt(1 - (p - 1) * (p - 1));
        }
        if (ease == EaseType.easeOutQuint)
        {
            return 1 + (float)Math.Pow(p - 1, 5);
        }
        return p;
    }
}
