/*
 * Holds a native pointer plus a Variable built from it by SignedNativeInt. The type code, narrowing
 * conversions and overflow-checked conversions all go to that Variable, but truth is tested on the
 * raw pointer.
 */
using System;

namespace Elf.Loader
{
	public sealed partial class PointerValue : ValueBase
	{
		private IntPtr pointer;
		private Variable converted;

		public PointerValue(IntPtr value)
		{
			this.pointer = value;
			this.converted = SignedNativeInt(this.pointer);
		}

		public override TypeCode CalcTypeCode()
		{
			return this.converted.CalcTypeCode();
		}

		public override Variable Clone()
		{
			// Rebuilds from the raw pointer, so the clone gets its own converted Variable.
			return new PointerValue(this.pointer);
		}

		public override bool ToBoolean()
		{
			// A zero address is false, and any other address is true.
			return this.pointer != IntPtr.Zero;
		}

		public override sbyte ToSByte()
		{
			return this.converted.ToSByte();
		}

		public override int ToInt32()
		{
			return this.converted.ToInt32();
		}

		public override byte ToByte()
		{
			return this.converted.ToByte();
		}

		public override ulong ToUInt64()
		{
			return this.converted.ToUInt64();
		}

		public override object Conv_ovf(Type type, bool un)
		{
			return this.converted.Conv_ovf(type, un);
		}
	}
}
