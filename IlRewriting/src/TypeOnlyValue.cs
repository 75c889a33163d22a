/*
 * Represents a reference whose type is known but which has no value. Type and Clone work; reading
 * the value, writing it or writing a field always throws InvalidOperationException.
 */
using System;

namespace IlRewriting;

/// <summary>
///     値が特定されない参照のスタック値。
/// </summary>
public sealed class TypeOnlyValue : ReferenceValue
{
    /// <summary>
    ///     値の型を保持するフィールド。
    /// </summary>
    private Type _type;

    /// <summary>
    ///     指定された型でインスタンスを初期化します。
    /// </summary>
    /// <param name="type">
    ///     値の型。
    /// </param>
    public TypeOnlyValue(Type type)
    {
        // The type is the only state, so Type and Clone are the only members that succeed.
        _type = type;
    }

    /// <summary>
    ///     値が格納される型を返します。
    /// </summary>
    /// <returns>
    ///     型オブジェクト。
    /// </returns>
    public override Type Type()
    {
        return _type;
    }

    /// <summary>
    ///     このインスタンスに対して、複製を作成します。
    /// </summary>
    /// <returns>
    ///     自身の複製。
    /// </returns>
    public override RuntimeValue Clone()
    {
        // The copy carries the same Type object and nothing else.
        return new TypeOnlyValue(_type);
    }

    /// <summary>
    ///     実行時例外をスローします。
    /// </summary>
    /// <returns>
    ///     値。
    /// </returns>
    public override object Value()
    {
        // Throws because there is no value behind this reference to read.
        throw new InvalidOperationException();
    }

    /// <summary>
    ///     実行時例外をスローします。
    /// </summary>
    /// <param name="value">
    ///     値。
    /// </param>
    public override void SetValue(object value)
    {
        // Writing is refused for the same reason; no value is stored.
        throw new InvalidOperationException();
    }

    /// <summary>
    ///     実行時例外をスローします。
    /// </summary>
    /// <param name="field">
    ///     値を設定するフィールド。
    /// </param>
    /// <param name="value">
    ///     値。
    /// </param>
    public override void SetFieldValue(System.Reflection.FieldInfo field, object value)
    {
        // Field writes are refused as well, so every attempt to use the missing value ends in the
        // same exception.
        var ex = new InvalidOperationException();
        throw ex;
    }
}
