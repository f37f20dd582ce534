// Stand-in for the ads and billing SDK (GameSdkUnity): no service here. Billing answers unpaid (the
// pay callback never comes); a rewarded video counts as watched and calls back on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSdkUnity
{
    static GameSdkUnity instance;
    public static GameSdkUnity Instance { get { return instance ?? (instance = new GameSdkUnity()); } }

    readonly List<Action> due = new List<Action>();

    GameSdkUnity()
    {
        EngineLoop.Ticked += () =>
        {
            Action[] now = due.ToArray();
            due.Clear();
            foreach (Action a in now) a();
        };
        EngineLoop.OnReset += due.Clear;
    }

    public void showVideoAds(string place, Action callback)
    {
        Debug.Log("[sdk] video ad '" + place + "' watched");
        due.Add(callback);
    }

    public void payGoods(int index, Action<int> callback)
    {
        Debug.Log("[sdk] payGoods " + index + ": not paid");
    }

    public void showBanner() { Debug.Log("[sdk] showBanner"); }
    public void hideBanner() { Debug.Log("[sdk] hideBanner"); }
    public void openGameMenu() { Debug.Log("[sdk] openGameMenu"); }
    public void openMoreGames() { Debug.Log("[sdk] openMoreGames"); }
    public void openReteGame() { Debug.Log("[sdk] openReteGame"); }
}
