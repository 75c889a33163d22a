/*
 * Pairs a Variable with an index. Value returns the whole variable's value, and Clone yields a
 * WrappedVariable with the same pair.
 */
namespace Elf.Loader
{
	public sealed class IndexedAccess : VariableBase
	{
		private Variable variable;
		private int index;

		public IndexedAccess(Variable variable, int index)
		{
			this.variable = variable;
			this.index = index;
		}

		public override Variable Clone()
		{
			return new WrappedVariable(this.variable, this.index);
		}

		public override object Value()
		{
			return this.variable.Value();
		}
	}
}
