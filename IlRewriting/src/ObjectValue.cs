/*
 * Holds an arbitrary object as a stack value. Its type code is always Object, and it stores and
 * returns the object as given, with no conversion.
 */
using System;

namespace IlRewriting;

/// <summary>
///     オブジェクトを格納するスタック値。
/// </summary>
public sealed class ObjectValue : NumericValue
{
    /// <summary>
    ///     保持する値。
    /// </summary>
    private object _value;

    /// <summary>
    ///     この値の型の型コードを計算して返します。
    /// </summary>
    /// <returns>
    ///     型コード。
    /// </returns>
    public override TypeCode CalcTypeCode()
    {
        return TypeCode.Object;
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
    ///     保持される値を変更します。
    /// </summary>
    /// <param name="value">
    ///     変更する値。
    /// </param>
    public override void SetValue(object value)
    {
        // Stores the argument as given, null included; no type check is made.
        _value = value;
    }
}
