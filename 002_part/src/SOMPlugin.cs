/*
 * Reaches a Java object through Unity's Android bridge: Initialize gets the current Unity
 * activity, takes an object from the class's static instance method and hands it that context,
 * then each getter calls a string method on it.
 */
using UnityEngine;


public class SOMPlugin : MonoBehaviour {
	private static AndroidJavaObject UnityActivityContext;
	
	private static AndroidJavaObject SOMActivity = null;
	public static void Initialize()
	{
		// Setup only runs while no object is held, so repeat calls do nothing.
		if (SOMActivity == null)
		{
			// UnityPlayerのコンテキストを取得
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				UnityActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}

			//取得したコンテキストを利用して、課金Activityの参照を取得する。
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.om.som.SOMActivity")) {
				if (jc != null) {
					SOMActivity = jc.CallStatic<AndroidJavaObject>("instance");
					SOMActivity.Call ("setContext", UnityActivityContext);
				}
			}
		}
	}
	
	public static string getOpreratorCode() {
		// Returned unchanged when Initialize never obtained the object.
		string operatorCode = "Failed to get information";
		if( SOMActivity != null ){
			operatorCode = SOMActivity.Call<string> ("getOpreatorCode");
		}
		return operatorCode;
	}
	
	public static string getOperatorName() {
		string operatorName = "Failed to get information";
		if( SOMActivity != null ){
			operatorName = SOMActivity.Call<string> ("getSimOperatorName");
		}
		return operatorName;
	}
	
	public static string getSimCountryISO() {
		string countryISO = "Failed to get information";
		if( SOMActivity != null ){
			countryISO = SOMActivity.Call<string> ("getSimCountryISO");
		}
		return countryISO;
	}
}
