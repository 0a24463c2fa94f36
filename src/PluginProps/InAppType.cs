/*
 * Outcomes of an in-app purchase, numbered 0 to 7 in declaration order; InAppNoPayment is the zero
 * default.
 */
namespace PluginProps
{
	public enum InAppType
	{
		InAppNoPayment = 0,
		InAppNoWantToBuy,
		InAppWantToBuy,
		InAppFailed,
		InAppRestored,
		InAppRestoredFailed,
		InAppBuyed,
		InAppRefound
	}
}
