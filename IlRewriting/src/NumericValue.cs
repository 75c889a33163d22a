/*
 * Base for the stack values that can sit on the evaluation stack as they are (int32, int64,
 * object, array, method and references); Elf.Loader names it ValueBase.
 */
namespace IlRewriting;

/// <summary>
///     評価スタックに置かれるスタック値の基底クラス。
/// </summary>
public abstract class NumericValue : RuntimeValue
{
}
