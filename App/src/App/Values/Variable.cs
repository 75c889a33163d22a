/*
 * Base for the values that refer to a storage location. Type reports the held object's type, a
 * held null counting as object; a reference that knows the declared type overrides it.
 */
namespace App.Values;

public abstract class Variable : PrimitiveValue
{
	public virtual System.Type Type()
	{
		return Value()?.GetType() ?? typeof(object);
	}
}
