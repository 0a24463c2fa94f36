namespace PluginProps
{
	/// <summary>
	/// A store product: price stays empty until the store gives it.
	/// </summary>
	public class InApp
	{
		public string identifier;
		public string price;
	}
}
