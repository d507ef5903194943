/*
 * Sets the static iapChannel from the carrier prefix of the reported operator code, and Awake sets
 * up the plugin before Start queries it.
 */
using UnityEngine;
using System;

public class SIM_Manager : MonoBehaviour {
	public static string iapChannel;
	// Use this for initialization
	void Awake () {
		SOMPlugin.Initialize();
	}

	// Use this for initialization
	void Start () {
		string strImsi=String.Empty;
		string opCode = SOMPlugin.getOpreratorCode();

		// A code shorter than five characters leaves strImsi empty, and the plugin's fallback text
		// gives "Faile"; both end in the unknown branch.
		if( opCode.Length >= 5 ){
			strImsi = opCode.Substring( 0,5);
		}
		if( strImsi == "46000"  || strImsi == "46002"|| strImsi == "46007" ){
			iapChannel = "mm";
			Debug.Log( "imsi code = "+strImsi +" CHINA MOBILE" );
		}else if( strImsi == "46001"  || strImsi == "46006"  ){
			iapChannel = "unicom";
			Debug.Log( "imsi code = "+strImsi +" CHINA UNICOM" );
		}else if( strImsi == "46003" || strImsi == "46005"  ){
			iapChannel = "telecom";
			Debug.Log( "imsi code = "+strImsi +" CHINA TELECOM" );
		}else {
			iapChannel = "unknown";
			Debug.Log( "imsi code = "+strImsi + " UNKNOWN" );
		}
	}
}
