/*
 * Root of every interpreter stack value in IlRewriting (Elf.Loader names it Variable). Each member
 * is virtual with a body, so a leaf overrides only what its kind of value supports. Clone copies
 * the holder's fields, so a held object is shared; SetFieldValue writes the field on the held
 * object; Type reports the held object's type. Every other member throws NotSupportedException
 * unless a leaf overrides it.
 */
using System;
using System.Reflection;

namespace IlRewriting;

/// <summary>
///     スタック値の基底クラス。
/// </summary>
public abstract class RuntimeValue
{
    /// <summary>
    ///     このインスタンスの型コードを計算して返します。
    /// </summary>
    /// <returns>
    ///     型コード。
    /// </returns>
    public virtual TypeCode CalcTypeCode()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     このインスタンスに対して、複製を作成します。
    /// </summary>
    /// <returns>
    ///     自身の複製。
    /// </returns>
    public virtual RuntimeValue Clone()
    {
        // A shallow copy: the new holder has the same fields, so an object it holds is shared.
        return (RuntimeValue)MemberwiseClone();
    }

    /// <summary>
    ///     保持される値を返します。
    /// </summary>
    /// <returns>
    ///     保持される値。
    /// </returns>
    public virtual object Value()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を変更します。
    /// </summary>
    /// <param name="value">
    ///     値。
    /// </param>
    public virtual void SetValue(object value)
    {
        throw new NotSupportedException();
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
    public virtual void SetFieldValue(FieldInfo field, object value)
    {
        // Changes the held object in place; a holder whose value must be stored back, such as an
        // array element holding a struct, overrides this.
        field.SetValue(Value(), value);
    }

    /// <summary>
    ///     値が格納される型を返します。
    /// </summary>
    /// <returns>
    ///     型オブジェクト。
    /// </returns>
    public virtual System.Type Type()
    {
        // The held object's runtime type; a held null counts as object.
        return Value()?.GetType() ?? typeof(object);
    }

    /// <summary>
    ///     参照値ならば true を返します。
    /// </summary>
    /// <returns>
    ///     参照値でなければ false を返します。
    /// </returns>
    public virtual bool IsReference()
    {
        return false;
    }

    /// <summary>
    ///     評価スタックに置く形のスタック値を作成します。
    /// </summary>
    /// <returns>
    ///     作成したスタック値。
    /// </returns>
    public virtual NumericValue ToStack()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値をポインタに変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual unsafe void* ToPointer()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.Boolean に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual bool ToBoolean()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.SByte に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual sbyte ToSByte()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.Byte に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual byte ToByte()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.Int16 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual short ToInt16()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.UInt16 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual ushort ToUInt16()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.Int32 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual int ToInt32()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.UInt32 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual uint ToUInt32()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.Int64 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual long ToInt64()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.UInt64 に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual ulong ToUInt64()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.Single に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual float ToSingle()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.Double に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual double ToDouble()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.IntPtr に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual nint ToIntPtr()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    ///     値を System.UIntPtr に変換します。
    /// </summary>
    /// <returns>
    ///     変換結果。
    /// </returns>
    public virtual nuint ToUIntPtr()
    {
        throw new NotSupportedException();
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
    public virtual object Conv_ovf(System.Type type, bool un)
    {
        throw new NotSupportedException();
    }
}
