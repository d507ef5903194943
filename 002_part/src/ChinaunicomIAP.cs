/*
 * Wraps a set of payment calls behind a lazily created singleton that passes each call unchanged
 * to ChinaunicomIAPAndroid. The private constructor hands that singleton a nested helper. Later
 * the helper creates a Java object through a named static factory method and relays method calls
 * to it, with or without an explicit JNI signature. Callers reach every method through Instance(),
 * and the first call to it installs the helper.
 */
using UnityEngine;

// Ňň¬¤__chinaunicomiap_android_0.29__µÄ±ä¸ü,É¾łýÎÄĽţ£ş"Assets/Plugins/ChinaunicomIAP/IAP/*",ÖŘĐÂŽÓ"__chinaunicomiap_android_plugin_v0.29__/unity5/Plugin-androidapi9/Assets/Plugins/ChinaunicomIAP/IAP/*"¸´ÖĆ¸˛¸Ç
public class ChinaunicomIAP
{

	/// <summary>
	/// ÄĚ¬ĄşŻ·¬
	/// </summary>
	private ChinaunicomIAP(){
		// This runs inside the constructor, so any call made through Instance() finds the helper
		// already set on ChinaunicomIAPAndroid.
		ChinaunicomIAPAndroid.Instance().SetNativeHelper (new ChinaunicomIAPNativeHelper ());
	}

	private static ChinaunicomIAP _instance = null;
	
	/// <summary>
	/// »ńČˇµĄŔýČÝŔýÎď
	/// </summary>
	/// <returns>
	/// The single instance.
	/// </returns>
	public static ChinaunicomIAP Instance(){
		
		// The first call builds the instance, and so registers the helper; later calls reuse it.
		if(_instance==null){
			_instance = new ChinaunicomIAP();
		}
		
		return _instance;
	}
	
	/// <summary>
	/// łőĘĽ»Ż
	/// </summary>
	/// <param name="appKey">App key.</param>
	public void Init(string appKey){
		
		ChinaunicomIAPAndroid.Instance ().Init (appKey);
	}
	
	/// <summary>
	/// ľÉ°ć˝Ó żÖ§¸¶
	/// </summary>
	/// <param name="sku"></param>
	public void Pay(string sku){
		
		ChinaunicomIAPAndroid.Instance ().Pay (sku);
	}
    /// <summary>
    /// ľÉ°ć˝Ó żÖ§¸¶,´řśŠµ¤şĹ
    /// </summary>
    /// <param name="sku"></param>
    /// <param name="orderId"></param>
    public void PayWithOrderID(string sku, string orderId)
    {
        // Unlike Pay, this passes a caller-supplied order id along with the sku.
        ChinaunicomIAPAndroid.Instance().PayWithOrderID(sku, orderId);
    }
    /// <summary>
    /// ĐÂ°ć˝Ó żÖ§¸¶(SDK ¶©ľÍ·˝Ę˝),´řśŠµ¤şĹ
    /// </summary>
    /// <param name="sku"></param>
    /// <param name="monthType"></param>
    /// <param name="orderId"></param>
    public void PayOnline (string sku, string monthType, string orderId)
	{
		
		// PayOnline and PayOnlineWithWostore take the same three arguments in the same order. They
		// differ only in which ChinaunicomIAPAndroid method receives them.
		ChinaunicomIAPAndroid.Instance ().PayOnline (sku, monthType, orderId);
	}
	/// <summary>
	/// ĐÂ°ć˝Ó żÖ§¸¶(ĂćąŔ¶©ľÍ·˝Ę˝)
	/// </summary>
	/// <param name="sku"></param>
	/// <param name="monthType"></param>
	/// <param name="orderId"></param>
	public void PayOnlineWithWostore (string sku, string monthType, string orderId)
	{
		
		ChinaunicomIAPAndroid.Instance ().PayOnlineWithWostore (sku, monthType, orderId);
	}

	private class ChinaunicomIAPNativeHelper : IChinaunicomIAPNativeHelper
	{
		
		private AndroidJavaObject _plugin;
		
		public void CreateInstance (string className, string instanceMethod)
		{
			
			AndroidJavaClass jc = new AndroidJavaClass (className);
			// _plugin stays null until this runs, and each Call overload uses it without a check.
			_plugin = jc.CallStatic<AndroidJavaObject> (instanceMethod);
		}
		
		public void Call (string methodName, params System.Object[] args)
		{
			
			_plugin.Call (methodName, args);
		}
		
		public void Call (string methodName, string signature, object arg)
		{
			
			System.IntPtr methodID = AndroidJNI.GetMethodID (_plugin.GetRawClass (), methodName, signature);
			// Wraps the single argument in a one-element array for JNI conversion and discards the
			// object the method returns.
			AndroidJNI.CallObjectMethod (_plugin.GetRawObject (), methodID, AndroidJNIHelper.CreateJNIArgArray (new object[] {
					arg
			}));
		}
		
		public ReturnType Call<ReturnType> (string methodName, params System.Object[] args)
		{

			return _plugin.Call<ReturnType> (methodName, args);
		}
	}
}
