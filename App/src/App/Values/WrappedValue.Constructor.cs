/*
 * The other half of WrappedValue: the constructor that sets the wrapped value.
 */
namespace App.Values;

public sealed partial class WrappedValue
{
	public WrappedValue(RuntimeValue value)
	{
		inner = value;
	}
}
