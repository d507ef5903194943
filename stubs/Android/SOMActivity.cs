// Stands in for the phone's Java side of the SIM information plug-in (com.om.som.SOMActivity): it reads the SIM card.
// Settings for the host/tests: the SIM's operator code (MCC+MNC, e.g. "46003"), name and country; "" = no SIM.
namespace UnityEngine.AndroidStandIns
{
	[JavaClass("com.om.som.SOMActivity")]
	public class SOMActivity : JavaPlugin<SOMActivity>
	{
		public static string OperatorCode = "", OperatorName = "", CountryIso = "";

		public string getOpreatorCode() { Record("getOpreatorCode"); return OperatorCode; }

		public string getSimOperatorName() { Record("getSimOperatorName"); return OperatorName; }

		public string getSimCountryISO() { Record("getSimCountryISO"); return CountryIso; }
	}
}
