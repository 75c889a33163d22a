/*
 * The other half of WrappedVariable: the constructor that sets the inner Variable and the index.
 */
namespace Elf.Loader
{
	public sealed partial class WrappedVariable
	{
		public WrappedVariable(Variable inner, int index)
		{
			this.inner = inner;
			this.index = index;
		}
	}
}
