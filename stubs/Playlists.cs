// Stand-in for the player's playlists and playlist objects: plain lists of tracks in memory, with
// the playlists events raised as they change.
namespace Stubs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Foobar2000;

    public sealed class Playlists : EventSource, IVBPlaylists
    {
        private readonly List<Playlist> items = new List<Playlist>();

        internal Playlists()
            : base(typeof(_IVBPlaylistsEvents))
        {
        }

        internal Playback Playback { get; set; }

        internal Playlist Active { get; private set; }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        public Playlist07 Add(string strName, bool bActivate = false)
        {
            return this.Add(strName, new Track[0], bActivate);
        }

        /// <summary>
        /// Every non-blank line is taken as a track path after trimming; foobar2000 parses playlist
        /// formats, while here an m3u header or #EXTINF line would become a track.
        /// </summary>
        public Playlist07 Load(string strName, string strFilename, bool bActivate = false)
        {
            return this.Add(strName, File.ReadAllLines(strFilename).Where(line => line.Trim() != "").Select(line => new Track(line.Trim())), bActivate);
        }

        public void Save(Playlist07 oPlaylist, string strFilename)
        {
            File.WriteAllLines(strFilename, ((Playlist)oPlaylist).Items.Select(track => track.Path));
        }

        public bool Remove(Playlist07 oPlaylist)
        {
            int index = this.items.IndexOf(oPlaylist as Playlist);
            if (index < 0)
            {
                return false;
            }
            this.items.RemoveAt(index);
            this.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistRemoved(index, oPlaylist));
            return true;
        }

        /// <summary>Puts the playlist before or after the reference, or first or last without one.</summary>
        public void Move(Playlist07 oPlaylist, fbPosition lPosition, object oReferencePlaylist)
        {
            Playlist playlist = (Playlist)oPlaylist;
            Playlist reference = oReferencePlaylist as Playlist;
            int from = this.items.IndexOf(playlist);
            this.items.RemoveAt(from);
            int to = reference == null ? (lPosition == fbPosition.fbPositionBefore ? 0 : this.items.Count) : this.items.IndexOf(reference) + (lPosition == fbPosition.fbPositionAfter ? 1 : 0);
            this.items.Insert(to, playlist);
            this.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistsReordered(Math.Min(from, to), Math.Max(from, to)));
        }

        public Tracks07 GetTracks(object strQuery)
        {
            return Tracks.Query(this.items.SelectMany(playlist => playlist.Items), strQuery);
        }

        public Tracks07 GetSortedTracks(string strSortFormat, object strQuery)
        {
            return Tracks.Sorted(this.items.SelectMany(playlist => playlist.Items), strSortFormat, strQuery);
        }

        internal void Activate(Playlist playlist)
        {
            this.Active = playlist;
            this.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistActivated(this.items.IndexOf(playlist), playlist));
        }

        internal void Renamed(Playlist playlist)
        {
            this.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistRenamed(this.items.IndexOf(playlist), playlist, playlist.Name));
        }

        private Playlist Add(string name, IEnumerable<Track> tracks, bool activate)
        {
            Playlist playlist = new Playlist(this, name, tracks);
            this.items.Add(playlist);
            this.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistAdded(this.items.Count - 1, playlist, name));
            if (activate)
            {
                this.Activate(playlist);
            }
            return playlist;
        }
    }

    public sealed class Playlist : Playlist07
    {
        private readonly Playlists owner;
        private string name;

        internal Playlist(Playlists owner, string name, IEnumerable<Track> tracks)
        {
            this.owner = owner;
            this.name = name;
            this.Items = tracks.ToList();
        }

        /// <summary>The stand-in's own way to rename, since src/ has no member for it.</summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.owner.Renamed(this);
            }
        }

        internal List<Track> Items { get; private set; }

        public Tracks07 GetTracks(object strQuery)
        {
            return Tracks.Query(this.Items, strQuery);
        }

        public Tracks07 GetSortedTracks(string strSortFormat, object strQuery)
        {
            return Tracks.Sorted(this.Items, strSortFormat, strQuery);
        }

        /// <summary>Plays item lItemIndex, making this playlist the active one.</summary>
        public bool DoDefaultAction(int lItemIndex)
        {
            if (lItemIndex < 0 || lItemIndex >= this.Items.Count)
            {
                return false;
            }
            this.owner.Activate(this);
            this.owner.Playback.Play(lItemIndex);
            return true;
        }
    }
}
