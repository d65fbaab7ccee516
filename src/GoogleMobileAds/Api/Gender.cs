using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // Enum that allows publishers to receive customized Ads using the
    // setGender() function to identify the gender of their audience.
    public enum Gender
    {
        /// <summary>
        /// The audience gender that can go with an ad request. Unknown is the default value 0.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
