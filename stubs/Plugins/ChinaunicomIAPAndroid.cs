// Stands in for the China Unicom IAP plug-in's Android layer: it creates the Java plug-in object through the native
// helper that ChinaunicomIAP hands it and passes each call on; the one-argument pay goes by its JNI signature.
public class ChinaunicomIAPAndroid
{
	static ChinaunicomIAPAndroid one;
	IChinaunicomIAPNativeHelper helper;

	public static ChinaunicomIAPAndroid Instance() => one ??= new ChinaunicomIAPAndroid();

	public void SetNativeHelper(IChinaunicomIAPNativeHelper nativeHelper)
	{
		helper = nativeHelper;
		helper.CreateInstance("com.chinaunicomiap.ChinaunicomIAPPlugin", "instance");
	}

	public void Init(string appKey) => helper.Call("init", appKey);

	public void Pay(string sku) => helper.Call("pay", "(Ljava/lang/String;)Ljava/lang/String;", sku);

	public void PayWithOrderID(string sku, string orderId) => helper.Call("payWithOrderID", new object[] { sku, orderId });

	public void PayOnline(string sku, string monthType, string orderId) => helper.Call("payOnline", sku, monthType, orderId);

	public void PayOnlineWithWostore(string sku, string monthType, string orderId) => helper.Call("payOnlineWithWostore", sku, monthType, orderId);
}
