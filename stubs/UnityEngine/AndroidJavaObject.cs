// Stands in for Unity's Java bridge (AndroidJavaObject, AndroidJavaRunnable). There is no JVM here: the phone's Java
// side is the plain stand-ins in stubs/Android, each marked [JavaClass("java.class.Name")], and calls are dispatched
// to their public members by name and arguments. A Java object passed as an argument reaches them unwrapped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class JavaClassAttribute : Attribute
	{
		public readonly string Name;
		public JavaClassAttribute(string name) { Name = name; }
	}

	public class AndroidJavaObject : IDisposable
	{
		static Dictionary<string, Type> classes;
		internal readonly Type javaClass;
		internal readonly object target; // null on a class handle
		bool disposed;

		internal AndroidJavaObject(Type javaClass, object target) { this.javaClass = javaClass; this.target = target; }

		// Like a failed lookup on the phone, an unknown class throws.
		internal static Type FindClass(string name)
		{
			classes ??= typeof(AndroidJavaObject).Assembly.GetTypes().Where(t => t.IsDefined(typeof(JavaClassAttribute), false))
				.ToDictionary(t => t.GetCustomAttribute<JavaClassAttribute>().Name);
			return classes.TryGetValue(name, out Type t) ? t : throw new Exception("java.lang.ClassNotFoundException: " + name);
		}

		internal static object Unwrap(object arg) => arg is AndroidJavaObject o ? o.target : arg;

		public void Call(string methodName, params object[] args) => Invoke(false, methodName, args);

		public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(false, methodName, args));

		public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(true, methodName, args));

		public T GetStatic<T>(string fieldName)
		{
			Live();
			FieldInfo f = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			return Wrap<T>((f ?? throw new Exception("java.lang.NoSuchFieldError: " + fieldName)).GetValue(null));
		}

		public IntPtr GetRawObject() => AndroidJNI.Ref(target);

		public IntPtr GetRawClass() => AndroidJNI.Ref(javaClass);

		public void Dispose() => disposed = true;

		void Live()
		{
			if (disposed) throw new ObjectDisposedException(javaClass.Name);
		}

		object Invoke(bool statics, string name, object[] args)
		{
			Live();
			args = (args ?? new object[] { null }).Select(Unwrap).ToArray();
			BindingFlags flags = BindingFlags.Public | (statics ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
			MethodInfo m = javaClass.GetMethods(flags).FirstOrDefault(mi => mi.Name == name && Fits(mi.GetParameters(), args))
				?? throw new Exception("java.lang.NoSuchMethodError: " + name);
			return m.Invoke(statics ? null : target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static bool Fits(ParameterInfo[] ps, object[] args) => ps.Length == args.Length
			&& ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok);

		static T Wrap<T>(object result) => typeof(T) == typeof(AndroidJavaObject)
			? (T)(object)(result == null ? null : new AndroidJavaObject(result.GetType(), result)) : (T)result;
	}
}
