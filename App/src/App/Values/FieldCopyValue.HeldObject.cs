/*
 * The other half of FieldCopyValue: the constructor that sets the held object, and Value, which
 * returns it.
 */
namespace App.Values;

public sealed partial class FieldCopyValue
{
	public FieldCopyValue(object value)
	{
		instance = value;
	}

	public override object Value()
	{
		return instance;
	}
}
