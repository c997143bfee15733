// Stands in for the Soomla store, an outside billing service: it answers unpaid, so nothing is
// ever granted.
using UnityEngine;

namespace Soomla.Store
{
	public class VirtualGood
	{
		public string ItemId;

		public VirtualGood(string itemId)
		{
			ItemId = itemId;
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			Debug.Log("Store: " + itemId + " not paid, nothing granted");
		}
	}
}
