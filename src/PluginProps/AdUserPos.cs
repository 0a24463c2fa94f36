/*
 * Each position is a sum of AdPos flags, e.g. TOPLEFT 3 = LEFT 1 + TOP 2, and TOP 34 = TOP 2 +
 * CENTER_HORIZONTAL 32.
 */
namespace PluginProps
{
	public enum AdUserPos
	{
		TOPLEFT = 3,
		TOP = 34,
		TOPRIGHT = 6,
		LEFT = 17,
		CENTER = 48,
		RIGHT = 20,
		BOTTOMLEFT = 9,
		BOTTOM = 40,
		BOTTOMRIGHT = 12
	}
}
