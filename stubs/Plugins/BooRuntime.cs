// Stand-in for the Boo language runtime (Boo.Lang.dll) helpers that decompiled UnityScript calls.
// Boo.Lang.List is left out on purpose: it would clash with List<T> in files that use both
// namespaces. Declaring Boo.Lang.Runtime also gives `using Boo.Lang;` its namespace.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Converts value to type: as it is when it already fits, numbers and strings through
        // their IConvertible conversions (invariant culture), null to the type's default.
        public static object Coerce(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum) return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (value is IConvertible && (target.IsPrimitive || target == typeof(string) || target == typeof(decimal)))
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + type);
        }

        public static int UnboxInt32(object value)
        {
            return value is int i ? i : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + Text(rhs); }
        public static string op_Addition(object lhs, string rhs) { return Text(lhs) + rhs; }

        static string Text(object o)
        {
            return o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString();
        }
    }
}
