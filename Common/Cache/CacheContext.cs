/*
 * The plots of the cloud nesting (auto layout) session: the open plots, and the plots kept per
 * batch task group. "Now" names the plot being worked on; IsNowSelect marks the selected one.
 */
using System;
using System.Collections.Generic;

namespace Common.Cache
{
    public class CacheContext
    {
        public static CacheContext Instance { get; } = new CacheContext();

        public List<Plot> Plots { get; } = new List<Plot>();

        public Dictionary<Guid, List<Plot>> PlotsGroup { get; } = new Dictionary<Guid, List<Plot>>();
    }

    public class Plot
    {
        public string Name { get; set; }

        public bool IsNowSelect { get; set; }

        public bool IsBatch { get; set; }

        /// <summary>
        /// The plot's pieces, each as plot text.
        /// </summary>
        public List<string> TransactionList { get; set; } = new List<string>();
    }
}
