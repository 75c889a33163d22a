/*
 * Holds an int32 stack value: the form UInt32Value takes on the evaluation stack, and the native
 * int of a 32-bit process. Narrowing getters use plain casts. Conv_ovf reads the value as signed,
 * or as unsigned when un is set, and leaves the checked conversion to Int64Value.
 */
using System;

namespace IlRewriting;

/// <summary>
///     int32 型のスタック値を表します。
/// </summary>
public sealed class Int32Value : NumericValue
{
    /// <summary>
    ///     スタック値の内容を保持するフィールドです。
    /// </summary>
    private int _value;

    /// <summary>
    ///     指定された値でスタック値を初期化します。
    /// </summary>
    /// <param name="value">
    ///     スタック値に格納する値。
    /// </param>
    public Int32Value(int value)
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
        return TypeCode.Int32;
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
        return _value;
    }

    /// <summary>
    ///     値を System.UInt64 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override ulong ToUInt64()
    {
        // Sign-extends, so -1 becomes 18446744073709551615.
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
        // With un the 32 bits are read as uint (-1 is 4294967295); every int32 and uint32 fits
        // in an int64, so Int64Value's checks give the same results.
        return new Int64Value(un ? (long)(uint)_value : _value).Conv_ovf(type, false);
    }
}
