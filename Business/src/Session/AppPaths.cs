/*
 * Folders of the client's local data. Current.CarPartInfo holds the car part list the part cache
 * falls back to when the server cannot be reached.
 */
using System.IO;

namespace Business
{
    public class AppPaths
    {
        public static AppPaths Current { get; } = new AppPaths();

        public string CarPartInfo => Path.Combine(AppContext.BaseDirectory, "CarPartInfo");
    }
}
