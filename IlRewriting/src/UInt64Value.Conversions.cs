/*
 * The other half of UInt64Value: the constructor and the getters that narrow or convert the
 * uint64 with plain casts, as the pointer holders (ConvertedValue, Elf.Loader.BoxedValue) ask of
 * it.
 */
namespace IlRewriting;

public sealed partial class UInt64Value
{
    /// <summary>
    ///     指定された値でスタック値を初期化します。
    /// </summary>
    /// <param name="value">
    ///     スタック値に格納する値。
    /// </param>
    public UInt64Value(ulong value)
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
    ///     値を System.UInt16 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override ushort ToUInt16()
    {
        return (ushort)_value;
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
    ///     値を System.UInt32 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override uint ToUInt32()
    {
        return (uint)_value;
    }

    /// <summary>
    ///     値を System.Int64 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override long ToInt64()
    {
        // Values above long.MaxValue wrap to negative numbers.
        return (long)_value;
    }

    /// <summary>
    ///     値を System.UInt64 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override ulong ToUInt64()
    {
        return _value;
    }

    /// <summary>
    ///     値を System.Single に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override float ToSingle()
    {
        return _value;
    }

    /// <summary>
    ///     値を System.Double に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override double ToDouble()
    {
        return _value;
    }

    /// <summary>
    ///     値を System.UIntPtr に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override nuint ToUIntPtr()
    {
        return (nuint)_value;
    }
}
