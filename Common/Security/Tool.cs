/*
 * Names the Common assembly, for code that looks types up in it (typeof(Tool).Assembly).
 */
namespace Common.Security
{
    public static class Tool
    {
    }
}
