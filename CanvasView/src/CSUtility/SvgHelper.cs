/*
 * Writes Clipper paths as an SVG group: one closed path element per outline, coordinates in
 * invariant culture.
 */
using Clipper2Lib;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CSUtility
{
    public static class SvgHelper
    {
        public static string CreateGroupChildString(PathsD paths)
        {
            var sb = new StringBuilder("<g>");
            foreach (var p in paths.Where(p => p.Count > 0))
            {
                sb.Append("<path d=\"M");
                sb.Append(string.Join(" L", p.Select(pt => pt.x.ToString("0.###", CultureInfo.InvariantCulture) + " " + pt.y.ToString("0.###", CultureInfo.InvariantCulture))));
                sb.Append(" Z\"/>");
            }
            sb.Append("</g>");
            return sb.ToString();
        }
    }
}
