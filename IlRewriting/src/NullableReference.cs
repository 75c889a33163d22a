/*
 * Refers to another stack value and reports the target's type. Its boolean form tests only whether
 * a target is present.
 */
using System;

namespace IlRewriting;

/// <summary>
///     スタック値を参照するスタック値。
/// </summary>
public sealed class NullableReference : ReferenceValue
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
    public NullableReference(RuntimeValue value, int offset)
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
        var target = _target;
        return target.Type();
    }

    /// <summary>
    ///     値を System.Boolean に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public override bool ToBoolean()
    {
        // True when a target is held and false when _target is null; the target's own contents are
        // not read.
        var target = _target;
        return (target == null) != true;
    }
}
