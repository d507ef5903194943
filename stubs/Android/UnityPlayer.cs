// Stands in for the phone's Java side of the Unity player (com.unity3d.player.UnityPlayer and its activity): the
// current activity, runOnUiThread, and UnitySendMessage, the Java side's way back to a Unity object's method.
// JavaPlugin is the common part of the plug-in stand-ins here: one instance(), setContext, a record of calls, each
// also logged as the engine logs.
using System;
using System.Collections.Generic;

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
		public static readonly List<object[]> Calls = new List<object[]>();
		Activity context;

		public static T instance() => one ??= new T();

		public void setContext(Activity activity) => context = activity;

		// Each call the plug-in takes, with its arguments, kept and logged; it needs the activity handed to it first.
		protected void Record(params object[] call)
		{
			if (context == null) throw new NullReferenceException(typeof(T).Name + ": setContext was not called");
			Calls.Add(call);
			Debug.Log(typeof(T).Name + "." + call[0] + "(" + string.Join(", ", Array.ConvertAll(call[1..], a => a is string[] s ? "[" + string.Join(", ", s) + "]" : a ?? "null")) + ")");
		}
	}
}
