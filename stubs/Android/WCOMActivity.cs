// Stands in for the phone's Java side of the WeChat sharing plug-in (com.om.wcom.WCOMActivity). Calls are logged;
// shares are answered through UnitySendMessage to the "WCOMCallback" object's Buy as "<method> true|false".
// Settings: WeChatInstalled, TimelineSupported. A share succeeds once Initialize has run, WeChat is installed, the
// timeline is supported if asked for, and an image file exists.
using System.IO;

namespace UnityEngine.AndroidStandIns
{
	[JavaClass("com.om.wcom.WCOMActivity")]
	public class WCOMActivity : JavaPlugin<WCOMActivity>
	{
		public static bool WeChatInstalled, TimelineSupported;
		string appId;

		public void Initialize(string appId) { Record("Initialize", appId); this.appId = appId; }

		public void ShowMessage(string message) => Record("ShowMessage", message);

		public bool WeChatExist() { Record("WeChatExist"); return WeChatInstalled; }

		public bool isTimelineSupported() { Record("isTimelineSupported"); return WeChatInstalled && TimelineSupported; }

		public void SendStatus(string status, bool timeline) => Share(true, "SendStatus", status, timeline);

		public void SendImage(string path, bool timeline) => Share(File.Exists(path), "SendImage", path, timeline);

		public void SendWeb(string url, string title, string description, string thumbPath, bool timeline) =>
			Share(true, "SendWeb", url, title, description, thumbPath, timeline);

		void Share(bool ok, params object[] call)
		{
			Record(call);
			bool timeline = (bool)call[call.Length - 1];
			ok &= appId != null && WeChatInstalled && (!timeline || TimelineSupported);
			UnityPlayer.UnitySendMessage("WCOMCallback", "Buy", call[0] + (ok ? " true" : " false"));
		}
	}
}
