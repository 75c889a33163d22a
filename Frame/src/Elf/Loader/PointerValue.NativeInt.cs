/*
 * The other half of PointerValue: SignedNativeInt, which gives the native int in its signed stack
 * form, IlRewriting's Int32Value when IntPtr is 4 bytes and Int64Value otherwise.
 */
using System;

namespace Elf.Loader
{
	public sealed partial class PointerValue
	{
		private static Variable SignedNativeInt(IntPtr value)
		{
			if (IntPtr.Size == 4)
			{
				return new IlRewriting.Int32Value(value.ToInt32());
			}
			return new IlRewriting.Int64Value(value.ToInt64());
		}
	}
}
