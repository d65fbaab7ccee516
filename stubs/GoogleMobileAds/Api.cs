// Stands in for the Google Mobile Ads plugin's AdSize and AdRequest: the client interfaces in src/
// only take them as parameters, so they hold nothing.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
