/*
 * Holds a method and gives its native entry address. SetValue must be called before ToIntPtr,
 * which reads the stored method.
 */
using System.Reflection;

namespace IlRewriting;

/// <summary>
///     メソッドへの参照を扱います。
/// </summary>
public sealed class MethodValue : NumericValue
{
    /// <summary>
    ///     参照するメソッド。
    /// </summary>
    private MethodBase _method;

    /// <summary>
    ///     メソッドの値を設定します。
    /// </summary>
    /// <param name="value">
    ///     設定する値。
    /// </param>
    public override void SetValue(object value)
    {
        // A value that is not a MethodBase throws InvalidCastException. A null value passes the
        // cast and is stored as null.
        var method = (MethodBase)value;

        _method = method;
    }

    /// <summary>
    ///     メソッドの関数ポインタを System.IntPtr として返します。
    /// </summary>
    /// <returns>
    ///     関数ポインタ。
    /// </returns>
    public override nint ToIntPtr()
    {
        // Reads the entry address from the method's runtime handle, so _method must already be set
        // by SetValue.
        return _method.MethodHandle.GetFunctionPointer();
    }
}
