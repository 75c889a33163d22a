/*
 * The weights of the tags the user has chosen, per dimension (season, styling, comfort,
 * personality, body), as sent with the app detail query. Each dimension maps a tag to its weight
 * and is empty until tags are chosen.
 */
using System.Collections.Generic;

namespace Common.Provider
{
    public class TagProvider
    {
        public static TagProvider Instance { get; } = new TagProvider();

        public Dictionary<string, double> Season { get; } = new Dictionary<string, double>();
        public Dictionary<string, double> Styling { get; } = new Dictionary<string, double>();
        public Dictionary<string, double> Comfort { get; } = new Dictionary<string, double>();
        public Dictionary<string, double> Personality { get; } = new Dictionary<string, double>();
        public Dictionary<string, double> Body { get; } = new Dictionary<string, double>();

        public Dictionary<string, double> SeasonWeights() => new Dictionary<string, double>(Season);
        public Dictionary<string, double> StyleWeights() => new Dictionary<string, double>(Styling);
        public Dictionary<string, double> ComfortWeights() => new Dictionary<string, double>(Comfort);
        public Dictionary<string, double> PersonalityWeights() => new Dictionary<string, double>(Personality);
        public Dictionary<string, double> BodyWeights() => new Dictionary<string, double>(Body);
    }

    /// <summary>
    /// One set of tag weights per dimension, as sent to the server.
    /// </summary>
    public class FeatureWeights
    {
        public Dictionary<string, double> season { get; set; }
        public Dictionary<string, double> styling { get; set; }
        public Dictionary<string, double> comfort { get; set; }
        public Dictionary<string, double> personality { get; set; }
        public Dictionary<string, double> body { get; set; }
    }
}
