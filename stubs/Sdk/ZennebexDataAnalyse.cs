// Stand-in for the analytics SDK (ZennebexDataAnalyse): each call is recorded and printed; nothing
// leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public static class ZennebexDataAnalyse
{
    public static readonly List<string> Calls = new List<string>();

    public static void pay(string id, string price, string result, string returnCode, string payMethod)
    {
        string call = "pay(" + string.Join(", ", id, price, result, returnCode, payMethod) + ")";
        Calls.Add(call);
        Debug.Log("[analytics] " + call);
    }
}
