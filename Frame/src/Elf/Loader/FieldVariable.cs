/*
 * Writes go to the owner Variable, which sets the stored field on itself.
 */
using System.Reflection;

namespace Elf.Loader
{
	public sealed class FieldVariable : VariableBase
	{
		private FieldInfo field;
		private Variable owner;

		public FieldVariable(FieldInfo field, Variable owner)
		{
			this.field = field;
			this.owner = owner;
		}

		public override void SetValue(object value)
		{
			this.owner.SetFieldValue(this.field, value);
		}
	}
}
