/*
 * Refers to one element of an array. Writes convert integer and char values to the element type
 * before storing with Array.SetValue. Field writes change the element's value and store a struct
 * back into the array.
 */
using System;
using System.Reflection;

namespace IlRewriting;

/// <summary>
///     配列の値を参照するスタック値。
/// </summary>
public sealed class ArrayElementValue : ReferenceValue
{
    /// <summary>
    ///     参照先の配列。
    /// </summary>
    private Array _array;

    /// <summary>
    ///     配列の先頭から数えた要素番号。
    /// </summary>
    private int _index;

    /// <summary>
    ///     指定された配列でインスタンスを初期化します。
    /// </summary>
    /// <param name="value">
    ///     参照する配列インスタンス。
    /// </param>
    /// <param name="index">
    ///     配列の先頭から数えた要素番号。
    /// </param>
    public ArrayElementValue(Array value, int index)
    {
        _array = value;
        var index2 = index;
        _index = index2;
    }

    /// <summary>
    ///     配列の要素の値を返します。
    /// </summary>
    /// <returns>
    ///     要素の値。
    /// </returns>
    public override object Value()
    {
        // A struct element comes back boxed, as a copy of what the array holds.
        return _array.GetValue(_index);
    }

    /// <summary>
    ///     配列の要素に値を設定します。整数型と文字型の要素では、値を要素の型に変換します。
    /// </summary>
    /// <param name="value">
    ///     設定する値。
    /// </param>
    public override void SetValue(object value)
    {
        var array = _array;
        // The element type picks the conversion. Convert methods range-check, so storing int 300
        // into a byte array throws OverflowException, while int 65 into a char array stores 'A'.
        // Element types without a case, such as floating point, Boolean, string or object, receive
        // the value unchanged.
        switch (System.Type.GetTypeCode(array.GetType().GetElementType()))
        {
            case TypeCode.Char:
                value = System.Convert.ToChar(value);
                break;
            case TypeCode.SByte:
                value = System.Convert.ToSByte(value);
                break;
            case TypeCode.Byte:
                value = System.Convert.ToByte(value);
                break;
            case TypeCode.Int16:
                value = System.Convert.ToInt16(value);
                break;
            case TypeCode.UInt16:
                value = System.Convert.ToUInt16(value);
                break;
            case TypeCode.Int32:
                value = System.Convert.ToInt32(value);
                break;
            case TypeCode.UInt32:
                value = System.Convert.ToUInt32(value);
                break;
            case TypeCode.Int64:
                value = System.Convert.ToInt64(value);
                break;
            case TypeCode.UInt64:
                value = System.Convert.ToUInt64(value);
                break;
        }

        // Array.SetValue checks the index, so an index outside the array throws there.
        _array.SetValue(value, _index);
    }

    /// <summary>
    ///     指定したフィールドに値を設定します。
    /// </summary>
    /// <param name="field">
    ///     値を設定するフィールド。
    /// </param>
    /// <param name="value">
    ///     値。
    /// </param>
    public override void SetFieldValue(FieldInfo field, object value)
    {
        // Reads the element's current value through Value() before changing one of its fields.
        var val = this.Value();

        // FieldInfo.SetValue changes the object passed. A struct element can only arrive here
        // boxed, so the change lands in that box and not yet in the array.
        field.SetValue(val, value);
        // For a boxed struct, the changed box is stored back into the element. An object of a
        // reference type was changed in place, so no write-back is needed.
        if (val is ValueType)
            this.SetValue(val);
    }
}
