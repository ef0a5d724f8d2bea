// Stand-in for the GMHZ ad service, the game's gate to an ad network, which is not reached here.
// A rewarded ad is always ready and reports itself watched to the end; an interstitial is only logged.
using System;
using UnityEngine;

namespace FyberPlugin { }

public class GMHZ_Show
{
    public static event Action IncentivizedComplited;
#pragma warning disable 67 // the stand-in's ads are never cut short
    public static event Action IncentivizedIncomplited;
#pragma warning restore 67

    public static bool IncentivizedAvailable { get { return true; } }
    public static GMHZ_Show Instance { get; } = new GMHZ_Show();

    public void ShowIncentivized()
    {
        IncentivizedComplited?.Invoke();
    }

    public void ShowNow()
    {
        Debug.Log("GMHZ_Show: interstitial asked for, none to show");
    }
}
