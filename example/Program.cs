// The library's start: drives the stand-in player through the interop's interfaces and prints the
// events that reach the handlers added through the event providers.
namespace Example
{
    using System;
    using System.Linq;
    using Foobar2000;
    using Stubs;

    internal static class Program
    {
        /// <summary>
        /// Prints the usage line and returns 1 unless exactly two arguments are given: the music
        /// folder and the playlist file. Otherwise it runs the whole demonstration and returns 0.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: mono Example.exe <music folder> <playlist file>");
                return 1;
            }
            Player player = new Player(args[0]);

            // Handlers are added before any call below, since only handlers already added see the
            // events those calls raise. ComEvents.Of returns the same provider for player.Playback
            // on every call.
            _IVBPlaybackEvents_Event playback = ComEvents.Of<_IVBPlaybackEvents_Event>(player.Playback);
            playback.Started += paused => Console.WriteLine("event Started(paused: {0})", paused);
            playback.Stopped += reason => Console.WriteLine("event Stopped(reason: {0})", reason);
            playback.Paused += paused => Console.WriteLine("event Paused(paused: {0})", paused);
            playback.TrackChanged += value => Console.WriteLine("event TrackChanged({0})", value);
            playback.InfoChanged += () => Console.WriteLine("event InfoChanged()");
            playback.PositionChanged += (position, value) => Console.WriteLine("event PositionChanged(position: {0}, {1})", position, value);

            _IVBPlaylistsEvents_Event playlists = ComEvents.Of<_IVBPlaylistsEvents_Event>(player.Playlists);
            playlists.PlaylistAdded += (index, playlist, name) => Console.WriteLine("event PlaylistAdded(index: {0}, name: {1})", index, name);
            playlists.PlaylistRemoved += (index, playlist) => Console.WriteLine("event PlaylistRemoved(index: {0})", index);
            playlists.PlaylistRenamed += (index, playlist, name) => Console.WriteLine("event PlaylistRenamed(index: {0}, name: {1})", index, name);
            playlists.PlaylistsReordered += (first, second) => Console.WriteLine("event PlaylistsReordered({0}, {1})", first, second);
            playlists.PlaylistActivated += (index, playlist) => Console.WriteLine("event PlaylistActivated(index: {0})", index);

            // Rescan fills the library from the folder. Nothing is playing yet, so it raises no
            // InfoChanged.
            player.MediaLibrary.Rescan();
            Console.WriteLine("Library, sorted by \"%artist% - %title%\":");
            foreach (IVBTrack track in player.MediaLibrary.GetSortedTracks("%artist% - %title%"))
            {
                Console.WriteLine("  " + track.FormatTitle("%artist% - %title%"));
            }

            Playlist07 list = player.Playlists.Load("Example", args[1], true);
            // Start(false) raises Started(paused: False). Next then moves to the second item with
            // TrackChanged(True) if the list has two or more items; otherwise it stops with
            // fbStopReasonEOF.
            player.Playback.Start(false);
            player.Playback.Next();
            // Seek(75) raises PositionChanged(75, True). While playing, the time prints as 1:15
            // (75 / 60 = 1, 75 % 60 = 15); after an EOF stop, both titles print empty.
            player.Playback.Seek(75);
            Console.WriteLine("FormatTitle: " + player.Playback.FormatTitle("%artist% - %title% [%playback_time%]"));
            Console.WriteLine("FormatTitleEx, no display level: " + player.Playback.FormatTitleEx("%artist% - %title% [%playback_time%]", fbDisplayLevel.fbDisplayLevelNone));
            // Pause flips paused from False to True and raises Paused(paused: True); Stop then
            // raises Stopped with fbStopReasonUser.
            player.Playback.Pause();
            player.Playback.Stop();

            Console.WriteLine("Playback orders:");
            foreach (string name in player.PlaybackOrders)
            {
                Console.WriteLine("  {0} {1}", name, player.PlaybackOrders.GuidFromName(name));
            }
            // Counts the playlist's tracks by enumerating them. With n tracks the valid indexes
            // run from 0 to n - 1, so n is one past the last.
            int pastTheEnd = list.GetTracks().Cast<object>().Count();
            Console.WriteLine("DoDefaultAction({0}): {1}", pastTheEnd, list.DoDefaultAction(pastTheEnd));
            return 0;
        }
    }
}
