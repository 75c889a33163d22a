/*
 * The other half of BoxedValue: FromBoxedPointer, which reads the address held by a boxed unmanaged
 * pointer and returns it as the unsigned native integer of the process, IlRewriting's UInt32Value
 * when IntPtr is 4 bytes and UInt64Value otherwise. A null value reads as address 0, and anything
 * that is not a boxed pointer makes Pointer.Unbox throw ArgumentException.
 */
using System;
using System.Reflection;

namespace Elf.Loader
{
	public sealed partial class BoxedValue
	{
		private static unsafe Variable FromBoxedPointer(object value)
		{
			void* address = value == null ? null : Pointer.Unbox(value);
			if (IntPtr.Size == 4)
			{
				return new IlRewriting.UInt32Value((uint)address);
			}
			return new IlRewriting.UInt64Value((ulong)address);
		}
	}
}
