// Stand-in for iTween (not its code): ValueTo runs a number from "from" to "to" over "time" seconds
// on the engine's frames and, each frame, calls the "onupdate" method (found by name) on the
// components of the target object with the current value, converted to the method's parameter
// type. Like iTween, the work is done by an iTween component added to the target object, so it
// pauses while the object is inactive and ends with it.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    float from;
    float to;
    float time = 1f;
    string onupdate;
    float elapsed;
    bool done;

    // Key, value, key, value...
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween: Hash needs an even number of arguments.");
            return table;
        }
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null) return;
        iTween t = target.AddComponent<iTween>();
        t.from = Number(args["from"], 0f);
        t.to = Number(args["to"], 0f);
        t.time = Number(args["time"], 1f);
        t.onupdate = args["onupdate"] as string;
        // "easetype": linear is the only curve the callers ask for.
    }

    static float Number(object o, float otherwise) { return o == null ? otherwise : Convert.ToSingle(o); }

    void Update()
    {
        if (done) return;
        if (onupdate == null) { Finish(); return; }   // a copy made by Instantiate carries no task
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
        Send(from + (to - from) * t);
        if (t >= 1f) Finish();
    }

    void Finish()
    {
        done = true;
        Destroy(this);
    }

    // Like SendMessage without a required receiver: every component of the object that has a
    // one-parameter method of that name gets the value.
    void Send(float value)
    {
        foreach (Component c in gameObject.GetComponents<Component>())
        {
            if (c == this) continue;
            for (Type type = c.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo m = Method(type, onupdate);
                if (m == null) continue;
                try
                {
                    m.Invoke(c, new object[] { ToParameter(value, m.GetParameters()[0].ParameterType) });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                break;
            }
        }
    }

    static MethodInfo Method(Type type, string name)
    {
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            if (m.Name == name && m.GetParameters().Length == 1) return m;
        return null;
    }

    static object ToParameter(float value, Type type)
    {
        if (type == typeof(float) || type == typeof(object)) return value;
        if (type == typeof(int)) return (int)Math.Round(value);
        if (type == typeof(long)) return (long)Math.Round(value);
        return System.Convert.ChangeType(value, type);
    }
}
