/*
 * Points at an array element through its holding value and an index; Clone copies both, and
 * SetValue writes the element of the array the holding value holds, converted as
 * IlRewriting.ArrayElementValue converts it.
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
		new IlRewriting.ArrayElementValue((System.Array)variable.Value(), index).SetValue(value);
	}
}
