// Stands in for Unity's AndroidJavaClass: a handle on a class of the phone's Java side (see AndroidJavaObject.cs),
// found by its Java name among the stand-ins in stubs/Android.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(FindClass(className), null) { }
	}
}
