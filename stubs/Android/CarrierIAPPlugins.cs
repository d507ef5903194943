// Stands in for the phone's Java side of the two carrier billing plug-ins that ChinamobileIAP and ChinaunicomIAP
// create through their native helpers; they take Unity's current activity themselves. Calls are logged; every purchase is answered unpaid through
// UnitySendMessage to the "ChinamobileIAPCallback"/"ChinaunicomIAPCallback" object's Buy as "<sku> false".
namespace UnityEngine.AndroidStandIns
{
	[JavaClass("com.chinamobileiap.ChinamobileIAPPlugin")]
	public class ChinamobileIAPPlugin : JavaPlugin<ChinamobileIAPPlugin>
	{
		public ChinamobileIAPPlugin() => setContext(UnityPlayer.currentActivity);

		public void initialize(string appId, string appKey, string[] skusConsumable, string[] skusNonConsumable, string[] skusSubscription, string receiptUrl) =>
			Record("initialize", appId, appKey, skusConsumable, skusNonConsumable, skusSubscription, receiptUrl);

		public void purchase(string sku, int count, string payload)
		{
			Record("purchase", sku, count, payload);
			UnityPlayer.UnitySendMessage("ChinamobileIAPCallback", "Buy", sku + " false");
		}

		public void unsubscribe(string sku) => Record("unsubscribe", sku);
	}

	[JavaClass("com.chinaunicomiap.ChinaunicomIAPPlugin")]
	public class ChinaunicomIAPPlugin : JavaPlugin<ChinaunicomIAPPlugin>
	{
		public ChinaunicomIAPPlugin() => setContext(UnityPlayer.currentActivity);

		public void init(string appKey) => Record("init", appKey);

		// Reached by its JNI signature; returns the answer it sent.
		public string pay(string sku) => Pay("pay", sku);

		public void payWithOrderID(string sku, string orderId) => Pay("payWithOrderID", sku, orderId);

		public void payOnline(string sku, string monthType, string orderId) => Pay("payOnline", sku, monthType, orderId);

		public void payOnlineWithWostore(string sku, string monthType, string orderId) => Pay("payOnlineWithWostore", sku, monthType, orderId);

		string Pay(params string[] call)
		{
			Record(call);
			string answer = call[1] + " false";
			UnityPlayer.UnitySendMessage("ChinaunicomIAPCallback", "Buy", answer);
			return answer;
		}
	}
}
