// Stands in for the China Mobile IAP plug-in's Android layer: it creates the Java plug-in object through the native
// helper that ChinamobileIAP hands it and passes each call on.
public class ChinamobileIAPAndroid
{
	static ChinamobileIAPAndroid one;
	IChinamobileIAPNativeHelper helper;

	public static ChinamobileIAPAndroid Instance() => one ??= new ChinamobileIAPAndroid();

	public void SetNativeHelper(IChinamobileIAPNativeHelper nativeHelper)
	{
		helper = nativeHelper;
		helper.CreateInstance("com.chinamobileiap.ChinamobileIAPPlugin", "instance");
	}

	public void Initialize(string appId, string appKey, string[] skusConsumable, string[] skusNonConsumable, string[] skusSubscription, string serverReceiveReceiptURL) =>
		helper.Call("initialize", appId, appKey, skusConsumable, skusNonConsumable, skusSubscription, serverReceiveReceiptURL);

	public void Purchase(string sku, int count, string payload) => helper.Call("purchase", sku, count, payload);

	public void Unsubscribe(string sku) => helper.Call("unsubscribe", sku);
}
