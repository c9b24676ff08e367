// Plain stand-ins for outside code that cannot be had here: the engine's Grayscale image effect,
// the ad service (shows no ad) and the analytics service (sends nothing).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : MonoBehaviour { }
}

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();
    public int requests;

    public void ShowNow()
    {
        requests++;
        Debug.Log("ad request " + requests + " (no ad is shown)");
    }
}

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();
    public readonly List<(string key, string value)> events = new List<(string, string)>();

    public void pSetEventKeyVal(string key, string value)
    {
        events.Add((key, value));
        Debug.Log("analytics " + key + ": " + value);
    }
}
