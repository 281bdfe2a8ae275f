// Stand-in for the script runtime's dynamic conversion helpers.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, toType);
		}

		public static bool ToBool(object value)
		{
			if (value == null)
				return false;
			if (value is bool)
				return (bool)value;
			if (value.GetType().IsPrimitive || value is decimal)
				return Convert.ToDouble(value) != 0;
			return true;
		}
	}
}
