// Stands in for Unity's raw JNI access (AndroidJNI, AndroidJNIHelper, jvalue) over the Java-side stand-ins:
// references and method ids are handles into a table; a method id is found by its exact JNI signature.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS8981 // the JNI name
	public struct jvalue
	{
		internal object value;
	}

	public static class AndroidJNIHelper
	{
		public static jvalue[] CreateJNIArgArray(object[] args) => args.Select(a => new jvalue { value = AndroidJavaObject.Unwrap(a) }).ToArray();
	}

	public static class AndroidJNI
	{
		static readonly List<object> refs = new List<object>();

		internal static IntPtr Ref(object o)
		{
			if (o == null) return IntPtr.Zero;
			int i = refs.IndexOf(o);
			if (i < 0) { refs.Add(o); i = refs.Count - 1; }
			// The handle is the index in refs plus one, so zero means null and one object always
			// gets one handle; nothing is ever released, unlike JNI references.
			return (IntPtr)(i + 1);
		}

		static object Deref(IntPtr p) => p == IntPtr.Zero ? null : refs[(int)p - 1];

		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) =>
			Ref(((Type)Deref(clazz)).GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == name && Sig(m) == sig)
				?? throw new Exception("java.lang.NoSuchMethodError: " + name + sig));

		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) =>
			Ref(((MethodInfo)Deref(methodID)).Invoke(Deref(obj), BindingFlags.DoNotWrapExceptions, null, args.Select(a => a.value).ToArray(), null));

		static string Sig(MethodInfo m) => "(" + string.Concat(m.GetParameters().Select(p => Jni(p.ParameterType))) + ")" + Jni(m.ReturnType);

		static string Jni(Type t) => t == typeof(void) ? "V" : t == typeof(bool) ? "Z" : t == typeof(int) ? "I"
			: t.IsArray ? "[" + Jni(t.GetElementType()) : t == typeof(string) ? "Ljava/lang/String;" : "Ljava/lang/Object;";
	}
}
