// Stand-in for the player's automation server, which is a Windows program and can't run here: its
// objects keep plain state in memory, over a folder of files as the media library.
namespace Stubs
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Linq;
    using Foobar2000;

    public sealed class Player
    {
        public Player(string libraryFolder)
        {
            Playlists playlists = new Playlists();
            Playback playback = new Playback(playlists);
            playlists.Playback = playback;
            this.Playback = playback;
            this.Playlists = playlists;
            this.Settings = new Settings();
            this.MediaLibrary = new MediaLibrary(libraryFolder, playback);
            this.PlaybackOrders = new PlaybackOrders();
        }

        public IVBPlayback Playback { get; private set; }

        public Settings Settings { get; private set; }

        public IVBPlaylists Playlists { get; private set; }

        public IVBMediaLibrary MediaLibrary { get; private set; }

        public IVBPlaybackOrders PlaybackOrders { get; private set; }
    }

    /// <summary>
    /// The playback settings. src/ has no interface for them, so they are plain properties here;
    /// each set raises its settings event with the new value.
    /// </summary>
    public sealed class Settings : EventSource
    {
        private double volume;
        private string playbackOrder;
        private string activePlaybackOrder;
        private bool playbackFollowsCursor;
        private bool cursorFollowsPlayback;
        private bool stopAfterCurrent;

        internal Settings()
            : base(typeof(_IVBPlaybackSettingsEvents))
        {
        }

        public double Volume
        {
            get { return this.volume; }
            set { this.volume = value; this.Raise<_IVBPlaybackSettingsEvents>(sink => sink.VolumeChanged(value)); }
        }

        public string PlaybackOrder
        {
            get { return this.playbackOrder; }
            set { this.playbackOrder = value; this.Raise<_IVBPlaybackSettingsEvents>(sink => sink.PlaybackOrderChanged(value)); }
        }

        public string ActivePlaybackOrder
        {
            get { return this.activePlaybackOrder; }
            set { this.activePlaybackOrder = value; this.Raise<_IVBPlaybackSettingsEvents>(sink => sink.ActivePlaybackOrderChanged(value)); }
        }

        public bool PlaybackFollowsCursor
        {
            get { return this.playbackFollowsCursor; }
            set { this.playbackFollowsCursor = value; this.Raise<_IVBPlaybackSettingsEvents>(sink => sink.PlaybackFollowsCursorChanged(value)); }
        }

        public bool CursorFollowsPlayback
        {
            get { return this.cursorFollowsPlayback; }
            set { this.cursorFollowsPlayback = value; this.Raise<_IVBPlaybackSettingsEvents>(sink => sink.CursorFollowsPlaybackChanged(value)); }
        }

        public bool StopAfterCurrent
        {
            get { return this.stopAfterCurrent; }
            set { this.stopAfterCurrent = value; this.Raise<_IVBPlaybackSettingsEvents>(sink => sink.StopAfterCurrentChanged(value)); }
        }
    }

    public sealed class MediaLibrary : IVBMediaLibrary
    {
        private readonly string folder;
        private readonly Playback playback;
        private Track[] tracks = new Track[0];

        internal MediaLibrary(string folder, Playback playback)
        {
            this.folder = folder;
            this.playback = playback;
        }

        /// <summary>Reads the folder's files, by name, as the library's tracks.</summary>
        public void Rescan()
        {
            this.tracks = Directory.GetFiles(this.folder).OrderBy(path => path, StringComparer.Ordinal).Select(path => new Track(path)).ToArray();
            if (this.playback.Playing)
            {
                this.playback.Raise<_IVBPlaybackEvents>(sink => sink.InfoChanged());
            }
        }

        public Tracks07 GetTracks(object strQuery)
        {
            return Tracks.Query(this.tracks, strQuery);
        }

        public Tracks07 GetSortedTracks(string strSortFormat, object strQuery)
        {
            return Tracks.Sorted(this.tracks, strSortFormat, strQuery);
        }
    }

    public sealed class PlaybackOrders : IVBPlaybackOrders
    {
        private static readonly string[] Names = { "Default", "Repeat", "Shuffle" };
        private static readonly Guid[] Guids =
        {
            new Guid("FFEC8659-CFC3-423A-BC9E-4E473C2911B7"),
            new Guid("9C772BA3-920A-4B45-9827-D2541D520D7C"),
            new Guid("C9360F09-05D2-4393-9698-932D06F8EEAC")
        };

        internal PlaybackOrders()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return Names.GetEnumerator();
        }

        public string GuidFromName(string strName)
        {
            int index = Array.IndexOf(Names, strName);
            return index < 0 ? "" : Guids[index].ToString("B").ToUpperInvariant();
        }

        public string NameFromGuid(string strGuid)
        {
            Guid guid;
            int index = Guid.TryParse(strGuid, out guid) ? Array.IndexOf(Guids, guid) : -1;
            return index < 0 ? "" : Names[index];
        }
    }
}
