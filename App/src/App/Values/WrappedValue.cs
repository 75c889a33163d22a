/*
 * Clone wraps the same inner value, so both copies share it.
 */
namespace App.Values;

public sealed partial class WrappedValue : Variable
{
	private RuntimeValue inner;

	public override RuntimeValue Clone()
	{
		return new WrappedValue(inner);
	}
}
