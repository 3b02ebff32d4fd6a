namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Foobar2000;
    using Stubs;
    using Xunit;

    /// <summary>The player's interfaces in src/, on the stand-in player.</summary>
    public class PlayerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Player player;
        private readonly string playlistFile;

        public PlayerTests()
        {
            Directory.CreateDirectory(this.folder);
            // Only the names matter: the stub splits them at " - " into artist and title, so
            // Interlude.mp3 gets an empty artist and the title Interlude.
            foreach (string name in new[] { "Clay - Pots.mp3", "Arc - Zero.mp3", "Beta Band - Squares.mp3", "Interlude.mp3" })
            {
                File.WriteAllText(Path.Combine(this.folder, name), "");
            }
            this.playlistFile = Path.Combine(this.folder, "list.m3u");
            // The middle line is whitespace only, which Load drops after trimming, so a loaded
            // playlist holds two tracks: Pots, then Zero.
            File.WriteAllLines(this.playlistFile, new[] { Path.Combine(this.folder, "Clay - Pots.mp3"), " ", Path.Combine(this.folder, "Arc - Zero.mp3") });
            this.player = new Player(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private static string[] Titles(Tracks07 tracks, string format)
        {
            return tracks.Cast<IVBTrack>().Select(track => track.FormatTitle(format)).ToArray();
        }

        [Fact]
        public void PlaybackControl()
        {
            IVBPlayback playback = this.player.Playback;
            this.player.Playlists.Load("List", this.playlistFile, true);
            _IVBPlaybackEvents_Event events = ComEvents.Of<_IVBPlaybackEvents_Event>(playback);
            List<string> calls = new List<string>();
            events.Started += value => calls.Add("Started " + value);
            events.Paused += value => calls.Add("Paused " + value);
            events.TrackChanged += value => calls.Add("TrackChanged " + value);
            events.PositionChanged += (position, value) => calls.Add("PositionChanged " + position);
            events.Stopped += reason => calls.Add("Stopped " + reason);

            // Start logs Started False and Seek(75) logs PositionChanged 75, shown as 1:15. Pause
            // logs Paused True and the first Next logs TrackChanged True. The second Next runs
            // past the last of the two tracks and logs Stopped with the end-of-file reason, after
            // which even %title% formats empty.
            playback.Start(false);
            playback.Seek(75);
            Assert.Equal("Pots 1:15", playback.FormatTitle("%title% %playback_time%"));
            // At display level None the playback time is left empty, so only the trailing space
            // remains after the title.
            Assert.Equal("Pots ", playback.FormatTitleEx("%title% %playback_time%", fbDisplayLevel.fbDisplayLevelNone));
            playback.Pause();
            playback.Next();
            Assert.Equal("Arc 0:00", playback.FormatTitle("%artist% %playback_time%"));
            playback.Next();
            Assert.Equal("", playback.FormatTitle("%title%"));

            Assert.Equal(new[] { "Started False", "PositionChanged 75", "Paused True", "TrackChanged True", "Stopped fbStopReasonEOF" }, calls);
            ((IDisposable)events).Dispose();
        }

        [Fact]
        public void Playlists()
        {
            IVBPlaylists playlists = this.player.Playlists;
            _IVBPlaylistsEvents_Event events = ComEvents.Of<_IVBPlaylistsEvents_Event>(playlists);
            List<string> calls = new List<string>();
            events.PlaylistAdded += (index, playlist, name) => calls.Add("Added " + index + " " + name);
            events.PlaylistActivated += (index, playlist) => calls.Add("Activated " + index);
            events.PlaylistRenamed += (index, playlist, name) => calls.Add("Renamed " + index + " " + name);
            events.PlaylistsReordered += (first, second) => calls.Add("Reordered " + first + " " + second);
            events.PlaylistRemoved += (index, playlist) => calls.Add("Removed " + index);

            // Activating on Add logs Added 0 Empty and then Activated 0; Loaded and Other follow
            // at indexes 1 and 2.
            Playlist07 empty = playlists.Add("Empty", true);
            Playlist07 loaded = playlists.Load("Loaded", this.playlistFile);
            Playlist07 other = playlists.Add("Other");
            string saved = Path.Combine(this.folder, "saved.m3u");
            playlists.Save(loaded, saved);
            Assert.Equal(new[] { Path.Combine(this.folder, "Clay - Pots.mp3"), Path.Combine(this.folder, "Arc - Zero.mp3") }, File.ReadAllLines(saved));
            // Other moves from index 2 to the front, giving Other, Empty, Loaded and Reordered 0
            // 2. Empty is then removed from 1, leaving Other, Loaded, and inserted at 1 + 1 = 2,
            // giving Reordered 1 2 and leaving Loaded at 1 for the rename.
            playlists.Move(other, fbPosition.fbPositionBefore);
            playlists.Move(empty, fbPosition.fbPositionAfter, loaded);
            ((Playlist)loaded).Name = "Renamed";
            Assert.Equal(new[] { other, loaded, empty }, playlists.Cast<Playlist07>());
            // The first Remove takes Other from index 0 and logs Removed 0; the second finds
            // nothing, returns false and logs nothing.
            Assert.True(playlists.Remove(other));
            Assert.False(playlists.Remove(other));
            // Tracks from all remaining playlists, Loaded's two and none from Empty, with "Arc -
            // Zero" sorting before "Clay - Pots".
            Assert.Equal(new[] { "Arc - Zero", "Clay - Pots" }, Titles(playlists.GetSortedTracks("%artist% - %title%"), "%filename%"));
            Assert.Equal(new[] { "Zero" }, Titles(playlists.GetTracks("arc"), "%title%"));

            Assert.Equal(new[] { "Added 0 Empty", "Activated 0", "Added 1 Loaded", "Added 2 Other", "Reordered 0 2", "Reordered 1 2", "Renamed 1 Renamed", "Removed 0" }, calls);
            ((IDisposable)events).Dispose();
        }

        [Fact]
        public void OnePlaylist()
        {
            Playlist07 playlist = this.player.Playlists.Load("List", this.playlistFile);
            this.player.Playlists.Add("Active", true);

            Assert.Equal(new[] { "Pots" }, Titles(playlist.GetTracks("CLAY"), "%title%"));
            Assert.Equal(new[] { "Arc", "Clay" }, Titles(playlist.GetSortedTracks("%artist%"), "%artist%"));
            // List is not the active playlist here, so this also checks that playing its item 1,
            // Zero, switches to it.
            Assert.True(playlist.DoDefaultAction(1));
            Assert.Equal("Zero", this.player.Playback.FormatTitle("%title%"));
            Assert.False(playlist.DoDefaultAction(2));
            Assert.False(playlist.DoDefaultAction(-1));
        }

        [Fact]
        public void MediaLibrary()
        {
            IVBMediaLibrary library = this.player.MediaLibrary;
            Assert.Empty(Titles(library.GetTracks(), "%title%"));
            library.Rescan();

            // After Rescan every file in the folder is a track, list.m3u included, titled list
            // since its name has no dash; the expected order follows the file names
            // alphabetically.
            Assert.Equal(new[] { "Zero", "Squares", "Pots", "Interlude", "list" }, Titles(library.GetTracks(), "%title%"));
            Assert.Equal(new[] { "Squares" }, Titles(library.GetTracks("band"), "%title%"));
            // Only Arc, Beta Band and Clay hold an "a" in artist or title; Interlude and list do
            // not, and the three sort by title as Pots, Squares, Zero.
            Assert.Equal(new[] { "Pots", "Squares", "Zero" }, Titles(library.GetSortedTracks("%title%", "a"), "%title%"));

            this.player.Playlists.Load("List", this.playlistFile, true);
            this.player.Playback.Start(false);
            _IVBPlaybackEvents_Event events = ComEvents.Of<_IVBPlaybackEvents_Event>(this.player.Playback);
            int infoChanged = 0;
            // Attached after Start, so only the second Rescan, made while a track plays, is
            // counted.
            events.InfoChanged += () => infoChanged++;
            library.Rescan();
            Assert.Equal(1, infoChanged);
            ((IDisposable)events).Dispose();
        }

        [Fact]
        public void PlaybackOrders()
        {
            IVBPlaybackOrders orders = this.player.PlaybackOrders;

            Assert.Equal(new[] { "Default", "Repeat", "Shuffle" }, orders.Cast<string>());
            Assert.Equal("{9C772BA3-920A-4B45-9827-D2541D520D7C}", orders.GuidFromName("Repeat"));
            Assert.Equal("Shuffle", orders.NameFromGuid("{C9360F09-05D2-4393-9698-932D06F8EEAC}"));
            // An unknown name or GUID gives an empty string rather than an error.
            Assert.Equal("", orders.GuidFromName("Backwards"));
            Assert.Equal("", orders.NameFromGuid("{00000000-0000-0000-0000-000000000001}"));
        }

        [Fact]
        public void TrackTitle()
        {
            this.player.MediaLibrary.Rescan();

            // No file carries a genre, so %genre% formats empty and each line ends in "|".
            Assert.Equal(
                new[] { "Arc|Zero|Arc - Zero|", "Beta Band|Squares|Beta Band - Squares|", "Clay|Pots|Clay - Pots|", "|Interlude|Interlude|", "|list|list|" },
                Titles(this.player.MediaLibrary.GetTracks(), "%artist%|%title%|%filename%|%genre%"));
        }
    }
}
