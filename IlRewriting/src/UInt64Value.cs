/*
 * Holds a uint64 stack value. Clone copies the field. ToSByte and ToInt16 narrow with plain
 * truncation. Conv_ovf produces overflow-checked conversions to a requested type, for instructions
 * that must fail rather than wrap.
 */
using System;

namespace IlRewriting;

/// <summary>
///     uint64 型のスタック値を表します。
/// </summary>
public sealed partial class UInt64Value : RuntimeValue
{
    /// <summary>
    ///     スタック値の内容を保持するフィールドです。
    /// </summary>
    private ulong _value;

    /// <summary>
    ///     このインスタンスの型コードを計算して返します。
    /// </summary>
    /// <returns>
    ///     型コード。
    /// </returns>
    public override TypeCode CalcTypeCode()
    {
        return TypeCode.UInt64;
    }

    /// <summary>
    ///     このインスタンスに対して、複製を作成します。
    /// </summary>
    /// <returns>
    ///     自身の複製。
    /// </returns>
    public override RuntimeValue Clone()
    {
        return new UInt64Value(_value);
    }

    /// <summary>
    ///     値を System.SByte に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override sbyte ToSByte()
    {
        // Plain cast keeps only the low 8 bits: 300 (0x12C) becomes 44 (0x2C).
        return (sbyte)_value;
    }

    /// <summary>
    ///     値を System.Int16 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override short ToInt16()
    {
        // Plain cast keeps only the low 16 bits: 70000 becomes 4464.
        return (short)_value;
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
    public override object Conv_ovf(Type type, bool un)
    {
        // Native unsigned integer is handled before the switch because Type.GetTypeCode reports
        // UIntPtr as TypeCode.Object, which would reach the ArgumentException arm.
        if (type == typeof(nuint))
            return new UIntPtr(un ? _value : _value);

        // Checked casts throw OverflowException when the value does not fit; for example 200
        // converts to Byte but throws for SByte. A target whose type code has no arm, such as
        // Single, Char, Boolean or any object type, throws ArgumentException.
        return System.Type.GetTypeCode(type) switch
        {
            TypeCode.SByte => un ? checked((sbyte)_value) : (object)checked((sbyte)_value),
            TypeCode.Int16 => un ? checked((short)_value) : (object)checked((short)_value),
            TypeCode.Int32 => un ? checked((int)_value) : (object)checked((int)_value),
            TypeCode.Int64 => un ? checked((long)_value) : (object)checked((long)_value),
            TypeCode.Byte => un ? checked((byte)_value) : (object)checked((byte)_value),
            TypeCode.UInt16 => un ? checked((ushort)_value) : (object)checked((ushort)_value),
            TypeCode.UInt32 => un ? checked((uint)_value) : (object)checked((uint)_value),
            TypeCode.UInt64 => un ? _value : (ulong)_value,
            TypeCode.Double => un ? _value : (double)_value,
            _ => throw new ArgumentException()
        };
    }
}
