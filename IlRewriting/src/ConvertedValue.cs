/*
 * Holds a value together with its declared type. At construction a second stack value is made from
 * the value by FromBoxedPointer. Value returns the original object, while every integer conversion
 * is handed to that second stack value, so both views of the same data stay consistent.
 */
using System;

namespace IlRewriting;

/// <summary>
///     スタック上の値を格納するスタック値。
/// </summary>
public sealed partial class ConvertedValue : NumericValue
{
    /// <summary>
    ///     格納する値。
    /// </summary>
    private object _value;

    /// <summary>
    ///     格納する値の型です。
    /// </summary>
    private Type _type;

    /// <summary>
    ///     格納する値から作成したスタック値。数値への変換に使用します。
    /// </summary>
    private RuntimeValue _inner;

    /// <summary>
    ///     指定された値でスタック値を初期化します。
    /// </summary>
    /// <param name="value">
    ///     スタック値に格納する値。
    /// </param>
    /// <param name="type">
    ///     渡される値の型。
    /// </param>
    public ConvertedValue(object value, Type type)
    {
        _value = value;
        _type = type;
        // _inner is computed once here and never refreshed, so the conversions reflect the value
        // passed at construction.
        _inner = FromBoxedPointer(value);
    }

    /// <summary>
    ///     このインスタンスに対して、複製を作成します。
    /// </summary>
    /// <returns>
    ///     自身の複製。
    /// </returns>
    public override RuntimeValue Clone()
    {
        // Going through the constructor means the copy gets its own _inner, built again by
        // FromBoxedPointer from the same _value, rather than sharing this instance's.
        return new ConvertedValue(_value, _type);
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
    ///     値を System.Int32 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override int ToInt32()
    {
        // This and the other To* methods delegate to _inner, so their range and overflow behaviour
        // is that of whichever stack value FromBoxedPointer produced.
        return _inner.ToInt32();
    }

    /// <summary>
    ///     値を System.Byte に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override byte ToByte()
    {
        return _inner.ToByte();
    }

    /// <summary>
    ///     値を System.UInt16 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override ushort ToUInt16()
    {
        return _inner.ToUInt16();
    }

    /// <summary>
    ///     値を System.UInt32 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override uint ToUInt32()
    {
        return _inner.ToUInt32();
    }

    /// <summary>
    ///     値を System.UInt64 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override ulong ToUInt64()
    {
        return _inner.ToUInt64();
    }
}
