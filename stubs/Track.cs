// Stand-in for the player's tracks and track lists. A track is a file path; its fields come from
// the file's name, "Artist - Title".
namespace Stubs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Foobar2000;

    public sealed class Track : IVBTrack
    {
        private static readonly Regex Field = new Regex("%([^%]*)%");
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public Track(string path)
        {
            string name = System.IO.Path.GetFileNameWithoutExtension(path);
            int dash = name.IndexOf(" - ", StringComparison.Ordinal);
            this.fields["path"] = path;
            this.fields["filename"] = name;
            this.fields["artist"] = dash < 0 ? "" : name.Substring(0, dash);
            this.fields["title"] = dash < 0 ? name : name.Substring(dash + 3);
        }

        public string Path
        {
            get { return this.fields["path"]; }
        }

        public string FormatTitle(string strFormat)
        {
            return this.Format(strFormat, "");
        }

        /// <summary>Replaces each %field% with its value, empty where the field is unknown.</summary>
        internal string Format(string format, string playbackTime)
        {
            // Unlike foobar2000 title formatting, $functions and [ ] sections stay literal text
            // here, and an unknown field gives an empty string rather than a question mark.
            return Field.Replace(format, match =>
            {
                string value;
                if (match.Groups[1].Value == "playback_time")
                {
                    return playbackTime;
                }
                return this.fields.TryGetValue(match.Groups[1].Value, out value) ? value : "";
            });
        }

        internal bool Matches(string query)
        {
            return string.IsNullOrEmpty(query)
                || this.fields["artist"].IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0
                || this.fields["title"].IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    public sealed class Tracks : Tracks07
    {
        private readonly List<Track> items;

        private Tracks(IEnumerable<Track> items)
        {
            this.items = items.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>The tracks whose artist or title holds the query; all of them without one.</summary>
        internal static Tracks Query(IEnumerable<Track> items, object strQuery)
        {
            return new Tracks(items.Where(track => track.Matches(strQuery as string)));
        }

        internal static Tracks Sorted(IEnumerable<Track> items, string format, object strQuery)
        {
            return new Tracks(Query(items, strQuery).items.OrderBy(track => track.FormatTitle(format), StringComparer.OrdinalIgnoreCase));
        }
    }
}
