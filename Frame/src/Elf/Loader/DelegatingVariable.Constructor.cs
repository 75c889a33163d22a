/*
 * The other half of DelegatingVariable: the constructor that sets the target Variable.
 */
namespace Elf.Loader
{
	public sealed partial class DelegatingVariable
	{
		public DelegatingVariable(Variable target)
		{
			this.target = target;
		}
	}
}
