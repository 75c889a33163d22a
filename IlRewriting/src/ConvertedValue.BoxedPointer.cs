/*
 * The other half of ConvertedValue: FromBoxedPointer, which reads the address held by a boxed
 * unmanaged pointer and returns it as the unsigned native integer of the process, UInt32Value when
 * IntPtr is 4 bytes and UInt64Value otherwise. A null value reads as address 0.
 */
using System;
using System.Reflection;

namespace IlRewriting;

public sealed partial class ConvertedValue
{
    /// <summary>
    ///     ポインタ値からアドレスを保持するスタック値を作成します。
    /// </summary>
    /// <param name="value">
    ///     System.Reflection.Pointer でボックス化されたポインタ。
    /// </param>
    /// <returns>
    ///     作成したスタック値。
    /// </returns>
    private static unsafe RuntimeValue FromBoxedPointer(object value)
    {
        // Pointer.Unbox throws ArgumentException for anything that is not a boxed pointer.
        var address = value == null ? null : Pointer.Unbox(value);
        if (IntPtr.Size == 4)
            return new UInt32Value((uint)address);
        return new UInt64Value((ulong)address);
    }
}
