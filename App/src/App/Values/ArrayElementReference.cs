/*
 * Refers to an array element by holding value and index, and Clone returns an ArrayElementValue
 * with the same pair.
 */
namespace App.Values;

public sealed class ArrayElementReference : Variable
{
	private RuntimeValue variable;

	private int index;

	public ArrayElementReference(RuntimeValue variable, int index)
	{
		this.variable = variable;
		this.index = index;
	}

	public override RuntimeValue Clone()
	{
		return new ArrayElementValue(variable, index);
	}
}
