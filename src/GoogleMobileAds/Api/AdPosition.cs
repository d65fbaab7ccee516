/*
 * Screen edges a banner ad can sit on: top (0) or bottom.
 */
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom,
    }
}
