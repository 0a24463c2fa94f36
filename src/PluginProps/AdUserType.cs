/*
 * Ad kinds chosen by the user; SQUARE takes the implicit value 2.
 */
namespace PluginProps
{
	public enum AdUserType
	{
		BANNER = 1,
		SQUARE,
	}
}
