/*
 * Names the two ad location states read from the SDK config.
 */
namespace BelviNia.EvviTec.Ads
{
    public static class AdLocation
    {
        public enum AdLocState
        {
            Open,
            Close
        }
    }
}
