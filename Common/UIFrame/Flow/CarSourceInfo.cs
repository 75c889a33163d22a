/*
 * The car a module tab's pattern belongs to, as the share dialog reads it: the catalogue car of a
 * pattern file (ModuleItemCarInfoEx.Brands) or the saved design it came from (Archives, whose
 * pattern the tab's opener keeps in FsPath under the design's id).
 */
namespace Common.UIFrame.Flow
{
    public class CarSourceInfo
    {
        public string BrandName { get; set; }

        public string SerieId { get; set; }

        public string SerieName { get; set; }

        /// <summary>
        /// The model year ("2020"; empty: any).
        /// </summary>
        public string YearBegin { get; set; }

        public string ModelName { get; set; }

        /// <summary>
        /// The folder of the saved design's pattern file.
        /// </summary>
        public string FsPath { get; set; }
    }
}
