/*
 * Holds an int64 stack value, the native int of a 64-bit process. Narrowing getters use plain
 * casts. Conv_ovf does checked conversions: pointer-sized targets first, then a switch on the
 * target's type code. With un set the value is read as unsigned, so a negative value throws
 * OverflowException for every target except UIntPtr, UInt64 and Double, which reinterpret its bits.
 */
using System;

namespace IlRewriting;

/// <summary>
///     int64 型のスタック値を表します。
/// </summary>
public sealed class Int64Value : NumericValue
{
    /// <summary>
    ///     スタック値の内容を保持するフィールドです。
    /// </summary>
    private long _value;

    /// <summary>
    ///     指定された値でスタック値を初期化します。
    /// </summary>
    /// <param name="value">
    ///     スタック値に格納する値。
    /// </param>
    public Int64Value(long value)
    {
        _value = value;
    }

    /// <summary>
    ///     保持される値を返します。
    /// </summary>
    /// <returns>
    ///     保持される値。
    /// </returns>
    public override object Value()
    {
        return _value;
    }

    /// <summary>
    ///     このインスタンスの型コードを計算して返します。
    /// </summary>
    /// <returns>
    ///     型コード。
    /// </returns>
    public override TypeCode CalcTypeCode()
    {
        return TypeCode.Int64;
    }

    /// <summary>
    ///     値を System.SByte に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override sbyte ToSByte()
    {
        return (sbyte)_value;
    }

    /// <summary>
    ///     値を System.Byte に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override byte ToByte()
    {
        return (byte)_value;
    }

    /// <summary>
    ///     値を System.Int32 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override int ToInt32()
    {
        return (int)_value;
    }

    /// <summary>
    ///     値を System.UInt64 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override ulong ToUInt64()
    {
        return (ulong)_value;
    }

    /// <summary>
    ///     値を指定された型に変換します。変換はオーバーフローを検査して行います。
    /// </summary>
    /// <param name="type">
    ///     変換先の型。
    /// </param>
    /// <param name="un">
    ///     変換の元となる値が符号なし整数であるかを示す値。符号なし整数であるならば true。
    /// </param>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override object Conv_ovf(System.Type type, bool un)
    {
        if (type == typeof(nint))
            return new IntPtr(un ? checked((long)(ulong)_value) : _value);
        if (type == typeof(nuint))
            return new UIntPtr(un ? (ulong)_value : checked((ulong)_value));

        // Each arm is boxed as its own type (without the object casts the switch would take
        // double as its type). A target whose type code has no arm, such as Single, Char or
        // Decimal, throws ArgumentException.
        return System.Type.GetTypeCode(type) switch
        {
            TypeCode.SByte => (object)(un ? checked((sbyte)(ulong)_value) : checked((sbyte)_value)),
            TypeCode.Int16 => (object)(un ? checked((short)(ulong)_value) : checked((short)_value)),
            TypeCode.Int32 => (object)(un ? checked((int)(ulong)_value) : checked((int)_value)),
            TypeCode.Int64 => (object)(un ? checked((long)(ulong)_value) : _value),
            TypeCode.Byte => (object)(un ? checked((byte)(ulong)_value) : checked((byte)_value)),
            TypeCode.UInt16 => (object)(un ? checked((ushort)(ulong)_value) : checked((ushort)_value)),
            TypeCode.UInt32 => (object)(un ? checked((uint)(ulong)_value) : checked((uint)_value)),
            TypeCode.UInt64 => (object)(un ? (ulong)_value : checked((ulong)_value)),
            TypeCode.Double => (object)(un ? (double)(ulong)_value : (double)_value),
            _ => throw new ArgumentException()
        };
    }
}
