// Stands in for the phone's Java side of the telecom billing plug-in (com.om.tom.TOMActivity). A purchase is
// answered through UnitySendMessage to the "TOMCallback" object's Buy as "<alias> true|false". It answers unpaid
// unless Paid is set (only a test sets it) and Initialize has run.
namespace UnityEngine.AndroidStandIns
{
	[JavaClass("com.om.tom.TOMActivity")]
	public class TOMActivity : JavaPlugin<TOMActivity>
	{
		public static bool Paid;
		bool ready;

		public void Initialize(bool debug) { Record("Initialize", debug); ready = true; }

		public void MoreGames() => Record("MoreGames");

		public void BuyItem(string alias, string description)
		{
			Record("BuyItem", alias, description);
			UnityPlayer.UnitySendMessage("TOMCallback", "Buy", alias + (Paid && ready ? " true" : " false"));
		}
	}
}
