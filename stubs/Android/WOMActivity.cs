// Stands in for the phone's Java side of the ads/app-wall plug-in (com.om.wom.WOMActivity): it logs the calls and
// shows no ad.
namespace UnityEngine.AndroidStandIns
{
	[JavaClass("com.om.wom.WOMActivity")]
	public class WOMActivity : JavaPlugin<WOMActivity>
	{
		public void initializeWOM(string appId, string secretKey, string interstitial) => Record("initializeWOM", appId, secretKey, interstitial);

		public void openInterstitial() => Record("openInterstitial");

		public void openAppWall(string appWall) => Record("openAppWall", appWall);
	}
}
