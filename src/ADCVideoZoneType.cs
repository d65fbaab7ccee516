/*
 * Names the video ad zone kinds: none, interstitial, or V4VC.
 */
using UnityEngine;

#region Enums

public enum ADCVideoZoneType
{
    None,
    Interstitial,
    V4VC
}
#endregion
