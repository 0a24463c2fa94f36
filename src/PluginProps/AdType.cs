/*
 * Ad sizes numbered from 1, so zero matches no named size.
 */
namespace PluginProps
{
        public enum AdType
        {
			BANNER = 1,
			SQUARE = 2,
			LEADERBOARD = 3,
			LARGEBANNER = 4,
			SMARTBANNER = 5,
        }
}
