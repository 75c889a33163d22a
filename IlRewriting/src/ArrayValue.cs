/*
 * Holds a reference to a System.Array as a stack value, set once by the constructor.
 */
using System;

namespace IlRewriting;

/// <summary>
///     配列を保持するスタック値。
/// </summary>
public sealed class ArrayValue : NumericValue
{
    /// <summary>
    ///     参照する配列を保持するフィールド。
    /// </summary>
    private Array _array;

    /// <summary>
    ///     インスタンスを初期化します。
    /// </summary>
    /// <param name="value">
    ///     参照する配列インスタンス。
    /// </param>
    public ArrayValue(Array value)
    {
        // The array is stored as passed; null is not rejected.
        _array = value;
    }
}
