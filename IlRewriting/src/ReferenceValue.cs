/*
 * Base for stack values that refer to a storage location; IsReference always answers true.
 */
namespace IlRewriting;

/// <summary>
///     参照スタック値
/// </summary>
public abstract class ReferenceValue : NumericValue
{
    /// <summary>
    ///     参照値ならば true を返します。
    /// </summary>
    /// <returns>
    ///     常に true を返します。
    /// </returns>
    public override bool IsReference()
    {
        return true;
    }
}
