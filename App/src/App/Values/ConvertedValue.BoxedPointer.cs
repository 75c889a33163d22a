/*
 * The other half of ConvertedValue: FromBoxedPointer, which reads the address held by a boxed
 * unmanaged pointer and returns it as the unsigned native integer of the process, UInt32Value when
 * IntPtr is 4 bytes and UInt64Value otherwise. A null value reads as address 0, and anything that
 * is not a boxed pointer makes Pointer.Unbox throw ArgumentException.
 */
using System;
using System.Reflection;

namespace App.Values;

public sealed partial class ConvertedValue
{
	private static unsafe RuntimeValue FromBoxedPointer(object value)
	{
		void* address = value == null ? null : Pointer.Unbox(value);
		if (IntPtr.Size == 4)
		{
			return new UInt32Value((uint)address);
		}
		return new UInt64Value((ulong)address);
	}
}
