/*
 * Reads one array slot by index. Its Type is the array's element type, whatever object the slot
 * holds.
 */
using System;

namespace Elf.Loader
{
	public sealed class ArrayElementVariable : VariableBase
	{
		private Array array;
		private int index;

		public ArrayElementVariable(Array array, int index)
		{
			this.array = array;
			this.index = index;
		}

		public override Type Type()
		{
			return this.array.GetType().GetElementType();
		}

		public override object Value()
		{
			return this.array.GetValue(this.index);
		}
	}
}
