/*
 * Holds a uint32 stack value for the interpreter: SetValue narrows numbers of many source types
 * into the 32-bit field, Clone copies it, and ToStack hands it on as an int32 stack value.
 */
using System;

namespace IlRewriting;

/// <summary>
///     uint32 型のスタック値を表現します。
/// </summary>
public sealed partial class UInt32Value : RuntimeValue
{
    /// <summary>
    ///     スタック値の内容を保持するフィールドです。
    /// </summary>
    private uint _value;

    /// <summary>
    ///     このインスタンスの型コードを計算して返します。
    /// </summary>
    /// <returns>
    ///     型コード。
    /// </returns>
    public override TypeCode CalcTypeCode()
    {
        return TypeCode.UInt32;
    }

    /// <summary>
    ///     このインスタンスに対して、複製を作成します。
    /// </summary>
    /// <returns>
    ///     自身の複製。
    /// </returns>
    public override RuntimeValue Clone()
    {
        return new UInt32Value(_value);
    }

    /// <summary>
    ///     指定された値でスタック値を設定します。
    /// </summary>
    /// <param name="value">
    ///     設定する値。
    /// </param>
    public override void SetValue(object value)
    {
        // Sbyte, short, int, long, ulong, float and double use plain casts, which in the default
        // unchecked context keep the low 32 bits (short -1 becomes 4294967295). Every other type
        // goes through Convert.ToUInt32, which range-checks.
        if (value is sbyte)
            _value = (uint)(sbyte)value;
        else if (value is short)
            _value = (uint)(short)value;
        else if (value is int)
            _value = (uint)(int)value;
        else if (value is long)
            _value = (uint)(long)value;
        else if (value is ulong)
            _value = (uint)(ulong)value;
        else if (value is float)
            _value = (uint)(float)value;
        else if (value is double)
            _value = (uint)(double)value;
        else
            _value = Convert.ToUInt32(value);
    }

    /// <summary>
    ///     int32 のスタック値を作成します。
    /// </summary>
    /// <returns>
    ///     作成したスタック値。
    /// </returns>
    public override NumericValue ToStack()
    {
        // The result is an Int32Value built from ToInt32, so the value takes the int32 form once
        // this is called.
        return new Int32Value(ToInt32());
    }
}
