/*
 * Forwards pointer, type, value and field-write calls to the target Variable. Clone makes a new
 * wrapper around the same target, so both copies read and change one underlying value.
 */
using System;
using System.Reflection;

namespace Elf.Loader
{
	public sealed partial class DelegatingVariable : VariableBase
	{
		private Variable target;

		public override unsafe void* ToPointer()
		{
			return this.target.ToPointer();
		}

		public override Type Type()
		{
			return this.target.Type();
		}

		public override Variable Clone()
		{
			return new DelegatingVariable(this.target);
		}

		public override object Value()
		{
			return this.target.Value();
		}

		public override void SetFieldValue(FieldInfo field, object value)
		{
			this.target.SetFieldValue(field, value);
		}
	}
}
