using System;

/// <summary>
/// 列挙型の変換
/// </summary>
public static class EnumHelper
{
	/// <summary>
	/// 値を列挙型にする。定義されていない値は a_default
	/// </summary>
	public static T FromObject<T>(object a_value, T a_default) where T : struct, Enum
	{
		object value = Enum.ToObject(typeof(T), a_value);
		return Enum.IsDefined(typeof(T), value) ? (T)value : a_default;
	}
}
