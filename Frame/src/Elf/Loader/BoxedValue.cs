/*
 * Holds a boxed object together with its Type and a Variable made from it by FromBoxedPointer.
 * SetValue rebuilds that Variable, so the numeric conversions always read the current value, while
 * Value and ToPointer read the stored object directly.
 */
using System;
using System.Reflection;

namespace Elf.Loader
{
	public sealed partial class BoxedValue : ValueBase
	{
		private object storedValue;
		private Type valueType;
		private Variable converted;

		public BoxedValue(object value, Type type)
		{
			this.storedValue = value;
			this.valueType = type;
			this.converted = FromBoxedPointer(value);
		}

		public override object Value()
		{
			return this.storedValue;
		}

		public override void SetValue(object value)
		{
			this.storedValue = value;
			this.converted = FromBoxedPointer(value);
		}

		public override bool ToBoolean()
		{
			// A null yields false, and any non-null object yields true, including a boxed zero.
			return this.storedValue != null;
		}

		public override long ToInt64()
		{
			return this.converted.ToInt64();
		}

		public override float ToSingle()
		{
			return this.converted.ToSingle();
		}

		public override double ToDouble()
		{
			return this.converted.ToDouble();
		}

		public override nuint ToUIntPtr()
		{
			return this.converted.ToUIntPtr();
		}

		public override unsafe void* ToPointer()
		{
			return Pointer.Unbox(this.storedValue);
		}
	}
}
