// Stand-in for the iTween animation library: MoveTo and MoveBy put the object at its target once
// the delay and time have passed, then send "oncomplete" to "oncompletetarget" (or the moved
// object). There is no easing in between.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInBack, easeOutBack }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        // An odd trailing argument is dropped here; iTween's own Hash logs an error and returns
        // null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false); }

    public static void MoveBy(GameObject target, Hashtable args) { Move(target, args, true); }

    static float Number(Hashtable args, string key) { return System.Convert.ToSingle(args[key]); }

    static void Move(GameObject target, Hashtable args, bool relative)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.StartCoroutine(tween.Run(args, relative));
    }

    IEnumerator Run(Hashtable args, bool relative)
    {
        // Only delay, time, x, y, z and the oncomplete keys are read; iTween itself also applies
        // easetype and oncompleteparams.
        float wait = (args.ContainsKey("delay") ? Number(args, "delay") : 0f) + (args.ContainsKey("time") ? Number(args, "time") : 1f);
        yield return new WaitForSeconds(wait);
        if (relative)
        {
            Vector3 by = new Vector3(args.ContainsKey("x") ? Number(args, "x") : 0, args.ContainsKey("y") ? Number(args, "y") : 0, args.ContainsKey("z") ? Number(args, "z") : 0);
            transform.localPosition = transform.localPosition + by;
        }
        else
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(args.ContainsKey("x") ? Number(args, "x") : p.x, args.ContainsKey("y") ? Number(args, "y") : p.y, args.ContainsKey("z") ? Number(args, "z") : p.z);
        }
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage((string)args["oncomplete"]);
        }
        Destroy(this);
    }
}
