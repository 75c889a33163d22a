/*
 * Base for the values that can sit on the evaluation stack as they are (int32, int64, floating
 * point, string, object, array and references); the Business copies name it NativeNumber.
 */
namespace App.Values;

public abstract class PrimitiveValue : RuntimeValue
{
}
