/*
 * Refers to another stack value: Type reports the target's type, and SetValue writes straight
 * through to the target.
 */
using System;

namespace IlRewriting;

/// <summary>
///     スタック値を参照するスタック値。
/// </summary>
public sealed class ChildValue : ReferenceValue
{
    /// <summary>
    ///     参照しているスタック値。
    /// </summary>
    private RuntimeValue _target;

    /// <summary>
    ///     参照位置を表す値。
    /// </summary>
    private int _offset;

    /// <summary>
    ///     指定されたスタック値でインスタンスを初期化します。
    /// </summary>
    /// <param name="value">
    ///     参照するスタック値。
    /// </param>
    /// <param name="offset">
    ///     参照位置を表す値。
    /// </param>
    public ChildValue(RuntimeValue value, int offset)
    {
        _target = value;
        _offset = offset;
    }

    /// <summary>
    ///     値が格納される型を返します。
    /// </summary>
    /// <returns>
    ///     型オブジェクト。
    /// </returns>
    public override Type Type()
    {
        return _target.Type();
    }

    /// <summary>
    ///     値を変更します。
    /// </summary>
    /// <param name="value">
    ///     値。
    /// </param>
    public override void SetValue(object value)
    {
        // The whole value is passed to the target's SetValue, so any conversion is whatever that
        // target applies.
        var target = _target;
        target.SetValue(value);
    }
}
