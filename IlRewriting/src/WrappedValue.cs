/*
 * Refers to another stack value and forwards to it: Type and SetFieldValue act on _target, so
 * field writes land in the referenced value.
 */
using System;
using System.Reflection;

namespace IlRewriting;

/// <summary>
///     スタック値をもう一段挟んだ形で保持するスタック値。
/// </summary>
public sealed class WrappedValue : ReferenceValue
{
    /// <summary>
    ///     参照先を保持するフィールド
    /// </summary>
    private RuntimeValue _target;

    /// <summary>
    ///     指定されたスタック値でインスタンスを初期化します。
    /// </summary>
    /// <param name="value">
    ///     参照するスタック値。
    /// </param>
    public WrappedValue(RuntimeValue value)
    {
        _target = value;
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
        // Forwarding lets the target decide how the field write is stored, such as writing a
        // changed struct back.
        _target.SetFieldValue(field, value);
    }
}
