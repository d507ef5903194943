// Stands in for the phone's Java side of the Unity player (com.unity3d.player.UnityPlayer and its activity): the
// current activity, runOnUiThread, and UnitySendMessage, the Java side's way back to a Unity object's method.
// JavaPlugin is the common part of the plug-in stand-ins here: one instance(), setContext, and a log of the calls.
using System;

namespace UnityEngine.AndroidStandIns
{
	public class Activity
	{
		public void runOnUiThread(AndroidJavaRunnable action) => action();
	}

	[JavaClass("com.unity3d.player.UnityPlayer")]
	public class UnityPlayer
	{
		public static readonly Activity currentActivity = new Activity();

		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			GameObject target = GameObject.Find(gameObjectName);
			if (target) target.SendMessage(methodName, message);
			else Debug.LogWarning("UnitySendMessage: no object " + gameObjectName + " for " + methodName + "(" + message + ")");
		}
	}

	public abstract class JavaPlugin<T> where T : JavaPlugin<T>, new()
	{
		static T one;
		Activity context;

		public static T instance() => one ??= new T();

		public void setContext(Activity activity) => context = activity;

		// Each call the plug-in takes is logged with its arguments; it needs the activity handed to it first.
		protected void Record(params object[] call)
		{
			if (context == null) throw new NullReferenceException(typeof(T).Name + ": setContext was not called");
			Debug.Log(typeof(T).Name + "." + call[0] + "(" + string.Join(", ", Array.ConvertAll(call[1..], a => a is string[] s ? "[" + string.Join(", ", s) + "]" : a ?? "null")) + ")");
		}
	}
}
