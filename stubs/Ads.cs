// Stand-in for the ad service: the script on the scene object "Ads". It shows no ad; it counts each request
// that GameController sends it and prints a line.
using UnityEngine;

public class Ads : MonoBehaviour
{
    public int requests;

    void call_uad()
    {
        requests++;
        System.Console.WriteLine("ad requested (" + requests + ")");
    }
}
