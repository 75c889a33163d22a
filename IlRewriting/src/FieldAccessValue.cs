/*
 * Refers to a field of the value held by another stack value. Reads use FieldInfo.GetValue on the
 * holder's current value, and writes go back through the holder's SetFieldValue.
 */
using System.Reflection;

namespace IlRewriting;

/// <summary>
///     フィールドを参照するスタック値。
/// </summary>
public sealed class FieldAccessValue : ReferenceValue
{
    /// <summary>
    ///     参照対象を表現するフィールド。
    /// </summary>
    private FieldInfo _field;

    /// <summary>
    ///     GetValue に使用する variable。
    /// </summary>
    private RuntimeValue _instance;

    /// <summary>
    ///     指定されたフィールドでインスタンスを初期化します。
    /// </summary>
    /// <param name="field">
    ///     参照対象を表現するフィールド。
    /// </param>
    /// <param name="variable">
    ///     GetValue に使用する variable。
    /// </param>
    public FieldAccessValue(FieldInfo field, RuntimeValue variable)
    {
        _field = field;
        var variable2 = variable;
        // The holder is kept by reference, so later changes to it are seen by Value and SetValue.
        _instance = variable2;
    }

    /// <summary>
    ///     このインスタンスに対して、複製を作成します。
    /// </summary>
    /// <returns>
    ///     自身の複製。
    /// </returns>
    public override RuntimeValue Clone()
    {
        // The copy refers to the same FieldInfo and the same holder object, so both copies read
        // and write one location.
        return new FieldAccessValue(_field, _instance);
    }

    /// <summary>
    ///     値を返します
    /// </summary>
    /// <returns>
    ///     値
    /// </returns>
    public override object Value()
    {
        var field = _field;
        var instance = _instance;

        // The holder's value is fetched at each read, so the field always comes from its current
        // state.
        var value = instance.Value();
        return field.GetValue(value);
    }

    /// <summary>
    ///     値を設定します。
    /// </summary>
    /// <param name="value">
    ///     値。
    /// </param>
    public override void SetValue(object value)
    {
        var field = _field;
        var instance = _instance;

        // Writing through the holder instead of calling FieldInfo.SetValue here lets it write the
        // change back when its value is a boxed struct, as ArrayElementValue does.
        instance.SetFieldValue(field, value);
    }
}
