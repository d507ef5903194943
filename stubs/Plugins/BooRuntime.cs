// Stand-in for the Boo language runtime (Boo.Lang.dll) helpers that decompiled UnityScript calls.
// Boo.Lang.List is left out on purpose: it would clash with List<T> in files that use both
// namespaces. Declaring Boo.Lang.Runtime also gives `using Boo.Lang;` its namespace.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // The decompiled loops coerce list items to the list's own reference types: a checked cast.
        public static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + type);
        }

        public static int UnboxInt32(object value) { return (int)value; }

        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + Text(rhs); }
        public static string op_Addition(object lhs, string rhs) { return Text(lhs) + rhs; }

        static string Text(object o)
        {
            return o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString();
        }
    }
}
