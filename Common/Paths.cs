/*
 * Folders of the client's own files.
 */
using System;
using System.IO;

namespace Common
{
    public static class Paths
    {
        /// <summary>
        /// The client's data folder in the user's profile (drafts are kept under its Draft folder).
        /// </summary>
        public static string JalnovoOSData { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FilmDesigner");
    }
}
