/*
 * Enum helpers: GetDescription gives the [Description] text of an enum value, or its name when
 * it has none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Core.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? value.ToString();
        }
    }
}
