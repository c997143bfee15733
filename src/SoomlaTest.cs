using Soomla.Store;

namespace Soomla
{
	/// <summary>
	/// The game's store items: [0] removes the ads, [1] is the donation.
	/// </summary>
	public class SoomlaTest
	{
		public static VirtualGood[] goods = { new VirtualGood("remove_ads"), new VirtualGood("donation") };
	}
}
