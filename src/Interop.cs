/*
 * Relays requests through static events: gameplay raises the ad events, the menu raises the rate
 * request, and AppDeactivated pauses a running game.
 */
using System;
using UnityEngine;

public static class Interop {
    public static event EventHandler AdsEnabled;
    public static event EventHandler AdsDisabled;
    public static event EventHandler RateAppButtonPress;

    public static void DisableAds() 
    {
        // The null check is needed because raising an event with no subscribers throws; sender and
        // args are passed as null.
        if (AdsDisabled != null) {            
            AdsDisabled(null, null);
        }
    }

    public static void EnableAds() 
    {
        if (AdsEnabled != null) {            
            AdsEnabled(null, null);
        }
    }
    
    public static void RateApp() 
    {
        if (RateAppButtonPress != null) {                        
            RateAppButtonPress(null, null);
        }
    }
    
    public static void AppDeactivated()
    {
        // Short-circuiting keeps unset GlobalData entries from being dereferenced, and only live
        // play gets paused.
        if (GlobalData.Game != null && GlobalData.Game.State == GameState.Gameplay && GlobalData.GamePlay != null && GlobalData.GamePlay.State == GamePlayState.Play) {
            GlobalData.GamePlay.Pause.ForcePause();
        }
    }
}
