/*
 * Gives game code one entry point for in-app purchases, and forwards every request to the
 * ChinamobileIAPAndroid singleton. Creating this wrapper's only instance also installs a nested
 * helper into that singleton. The helper holds a Java object obtained from a static factory method
 * and invokes its methods through Unity's JNI bridge.
 */
using UnityEngine;

// Ňň¬¤__chinamobileiap_android_0.32__µÄ±ä¸ü,É¾łýÎÄĽţ£ş"Assets/Plugins/ChinamobileIAP/IAP/*",ÖŘĐÂŽÓ"__chinamobileiap_android_plugin_v0.32__/unity5/Plugin-androidapi9/Assets/Plugins/ChinamobileIAP/IAP/*"¸´ÖĆ¸˛¸Ç
public class ChinamobileIAP
{
	
	/// <summary>
	/// ÄĚ¬ĄşŻ·¬
	/// </summary>
	private ChinamobileIAP(){
		// Runs once, inside Instance(), so any call made through Instance() finds the helper
		// already set on ChinamobileIAPAndroid.
		ChinamobileIAPAndroid.Instance().SetNativeHelper (new ChinamobileIAPNativeHelper ());
	}

	private static ChinamobileIAP _instance = null;
	
	/// <summary>
	/// »ńČˇµĄŔýČÝŔýÎď
	/// </summary>
	/// <returns>
	/// The single instance.
	/// </returns>
	public static ChinamobileIAP Instance(){
		
		// Built on the first call; every later call returns the same object.
		if(_instance==null){
			_instance = new ChinamobileIAP();
		}
		
		return _instance;
	}

	///Ňň¬¤__chinamobileiap_android_0.32__µÄ±ä¸üŁ»__0.40__°Ł˛Ľ·ÖÓ°ĎěÄż,¸ü¸łappIdŁ¬appKeyŁ¬serverReceiveReceiptURL
	public void Initialize (string appId, string appKey, string[] skusConsumable, string[] skusNonConsumable, string[] skusSubscription, string serverReceiveReceiptURL)
	{
		
		ChinamobileIAPAndroid.Instance ().Initialize (appId, appKey, skusConsumable, skusNonConsumable, skusSubscription, serverReceiveReceiptURL);
	}

	public void Purchase (string sku)
	{
		
		// Buys one unit with no payload: the count defaults to 1 and the payload to null.
		ChinamobileIAPAndroid.Instance ().Purchase (sku, 1, null);
	}
	
	public void Purchase (string sku, string payload)
	{
		
		ChinamobileIAPAndroid.Instance ().Purchase (sku, 1, payload);
	}

	public void Purchase (string sku, int count, string payload)
	{
		
		ChinamobileIAPAndroid.Instance ().Purchase (sku, count, payload);
	}

	public void Unsubscribe (string sku)
	{
		
		ChinamobileIAPAndroid.Instance ().Unsubscribe (sku);
	}

	private class ChinamobileIAPNativeHelper : IChinamobileIAPNativeHelper
	{
		
		private AndroidJavaObject _plugin;
		
		public void CreateInstance (string className, string instanceMethod)
		{
			
			AndroidJavaClass jc = new AndroidJavaClass (className);
			// Stores the Java object returned by the named static factory. Every Call overload
			// below uses _plugin without a check, so CreateInstance must run first.
			_plugin = jc.CallStatic<AndroidJavaObject> (instanceMethod);
		}

		public void Call (string methodName, params System.Object[] args)
		{
			
			_plugin.Call (methodName, args);
		}
		
		public void Call (string methodName, string signature, object arg)
		{
			
			// Finds the method by the given JNI signature instead of inferring it from the
			// argument types. It then calls the method with one argument and ignores the returned
			// object.
			System.IntPtr methodID = AndroidJNI.GetMethodID (_plugin.GetRawClass (), methodName, signature);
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
