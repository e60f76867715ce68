// Stand-in for the Android plug-in's in-app billing: the store answers at once and nothing is sent anywhere.
// Nothing is paid: a purchase fails unless a test's own call has marked that SKU paid.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE {
	public delegate void EventHandlerFunction(CEvent e);

	public class EventDispatcher {
		readonly Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();

		public void addEventListener(string eventName, EventHandlerFunction handler) {
			if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<EventHandlerFunction>();
			listeners[eventName].Add(handler);
		}

		public void removeEventListener(string eventName, EventHandlerFunction handler) {
			if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(handler);
		}

		protected void dispatch(string eventName, object data) {
			if (!listeners.ContainsKey(eventName)) return;
			foreach (var handler in listeners[eventName].ToArray()) handler(new CEvent { data = data });
		}
	}
}

public class CEvent {
	public object data;
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class BillingResult {
	public const int OK = 0, USER_CANCELED = 1, ITEM_NOT_OWNED = 8;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == OK; } }
}

public class AndroidInventory {
	internal readonly HashSet<string> owned = new HashSet<string>();
	public bool IsProductPurchased(string SKU) { return owned.Contains(SKU); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	readonly List<string> products = new List<string>();
	readonly HashSet<string> paid = new HashSet<string>();
	public readonly AndroidInventory inventory = new AndroidInventory();

	public void addProduct(string SKU) { products.Add(SKU); }

	// Only a test calls this: the start never pays for anything.
	public void markPaid(string SKU) { paid.Add(SKU); }

	/// <summary>
	/// The key is ignored and setup always reports OK here, whereas real Google Play billing setup
	/// can fail, for example when billing is unavailable on the device.
	/// </summary>
	public void loadStore(string base64EncodedPublicKey) {
		Answer("on_billing_setup_finished", BillingResult.OK, "store connected", null);
	}

	public void retrieveProducDetails() {
		Answer("on_retrieve_produc_finished", BillingResult.OK, "products: " + string.Join(", ", products), null);
	}

	public void purchase(string SKU) {
		Debug.Log("purchase " + SKU);
		if (!paid.Contains(SKU)) {
			Answer("on_product_purchased", BillingResult.USER_CANCELED, "unpaid", SKU);
			return;
		}
		inventory.owned.Add(SKU);
		Answer("on_product_purchased", BillingResult.OK, "purchased", SKU);
	}

	public void consume(string SKU) {
		Debug.Log("consume " + SKU);
		bool owned = inventory.owned.Remove(SKU);
		Answer("on_product_consumed", owned ? BillingResult.OK : BillingResult.ITEM_NOT_OWNED, owned ? "consumed" : "not owned", SKU);
	}

	void Answer(string eventName, int response, string message, string SKU) {
		dispatch(eventName, new BillingResult { response = response, message = message, purchase = new GooglePurchaseTemplate { SKU = SKU } });
	}
}
