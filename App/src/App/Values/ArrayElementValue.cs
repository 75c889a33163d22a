/*
 * Points at an array element through its holding value and an index; Clone copies both, and
 * SetValue forwards writes to the holding value.
 */
namespace App.Values;

public sealed class ArrayElementValue : Variable
{
	private RuntimeValue variable;

	private int index;

	public ArrayElementValue(RuntimeValue variable, int index)
	{
		this.variable = variable;
		this.index = index;
	}

	public override RuntimeValue Clone()
	{
		return new ArrayElementValue(variable, index);
	}

	public override void SetValue(object value)
	{
		variable.SetValue(value);
	}
}
