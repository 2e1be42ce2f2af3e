using System;

/// <summary>
/// Conversions to enum types.
/// </summary>
public static class EnumHelper
{
	/// <summary>
	/// Converts a value to the enum type T. A value not defined in T gives a_default.
	/// </summary>
	public static T FromObject<T>(object a_value, T a_default) where T : struct, Enum
	{
		object value = Enum.ToObject(typeof(T), a_value);
		return Enum.IsDefined(typeof(T), value) ? (T)value : a_default;
	}
}
