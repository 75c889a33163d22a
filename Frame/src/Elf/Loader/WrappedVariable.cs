/*
 * Forwards SetValue to the inner Variable and leaves index untouched.
 */
namespace Elf.Loader
{
	public sealed partial class WrappedVariable : VariableBase
	{
		private Variable inner;
		private int index;

		public override void SetValue(object value)
		{
			this.inner.SetValue(value);
		}
	}
}
