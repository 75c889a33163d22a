/*
 * Writes the client's small data files (e.g. userdata.dat), creating their folder first and
 * replacing what was there.
 */
using System.IO;
using System.Text;

namespace Common.IO
{
    public class FileWriter
    {
        public static FileWriter Instance { get; } = new FileWriter();

        public void Write(string path, string text)
        {
            var dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(path, text ?? string.Empty, Encoding.UTF8);
        }
    }
}
