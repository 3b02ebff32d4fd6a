/*
 * Checks that each method raised through an EventSource reaches the matching event of the typed
 * adapter from ComEvents.Of, with its arguments in place. Each test builds a source for one event
 * interface and attaches handlers that log the event name and arguments. It then raises every sink
 * method once in a fixed order, compares the whole log in one assertion and disposes the adapter.
 * The playlists test also collects the playlist objects the handlers receive and checks that each
 * is the very one raised.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using Foobar2000;
    using Stubs;
    using Xunit;

    /// <summary>Each event the player raises reaches its own handler, with its arguments.</summary>
    public class EventTests
    {
        [Fact]
        public void PlaybackEventsReachTheirOwnHandlers()
        {
            // A source serving only the playback interface; the adapter over it is what the
            // handlers attach to, so nothing here needs the player.
            EventSource source = new EventSource(typeof(_IVBPlaybackEvents));
            _IVBPlaybackEvents_Event events = ComEvents.Of<_IVBPlaybackEvents_Event>(source);
            List<string> calls = new List<string>();
            // Each log line starts with the event's name, so a raise that reached the wrong
            // handler shows as a wrong name, and a lost one as a shorter list.
            events.Started += value => calls.Add("Started " + value);
            events.Stopped += reason => calls.Add("Stopped " + reason);
            events.Paused += value => calls.Add("Paused " + value);
            events.TrackChanged += value => calls.Add("TrackChanged " + value);
            events.InfoChanged += () => calls.Add("InfoChanged");
            events.PositionChanged += (position, value) => calls.Add("PositionChanged " + position + " " + value);

            source.Raise<_IVBPlaybackEvents>(sink => sink.Started(true));
            source.Raise<_IVBPlaybackEvents>(sink => sink.Stopped(fbStopReason.fbStopReasonEOF));
            source.Raise<_IVBPlaybackEvents>(sink => sink.Paused(false));
            source.Raise<_IVBPlaybackEvents>(sink => sink.TrackChanged(true));
            source.Raise<_IVBPlaybackEvents>(sink => sink.InfoChanged());
            source.Raise<_IVBPlaybackEvents>(sink => sink.PositionChanged(12.5, true));

            // String concatenation prints bools as True or False and the enum by its member name,
            // so Stopped(fbStopReasonEOF) logs as "Stopped fbStopReasonEOF".
            Assert.Equal(new[] { "Started True", "Stopped fbStopReasonEOF", "Paused False", "TrackChanged True", "InfoChanged", "PositionChanged 12.5 True" }, calls);
            ((IDisposable)events).Dispose();
        }

        [Fact]
        public void SettingsEventsReachTheirOwnHandlers()
        {
            EventSource source = new EventSource(typeof(_IVBPlaybackSettingsEvents));
            _IVBPlaybackSettingsEvents_Event events = ComEvents.Of<_IVBPlaybackSettingsEvents_Event>(source);
            List<string> calls = new List<string>();
            events.VolumeChanged += volume => calls.Add("VolumeChanged " + volume);
            events.PlaybackOrderChanged += order => calls.Add("PlaybackOrderChanged " + order);
            events.PlaybackFollowsCursorChanged += value => calls.Add("PlaybackFollowsCursorChanged " + value);
            events.CursorFollowsPlaybackChanged += value => calls.Add("CursorFollowsPlaybackChanged " + value);
            events.StopAfterCurrentChanged += value => calls.Add("StopAfterCurrentChanged " + value);
            events.ActivePlaybackOrderChanged += order => calls.Add("ActivePlaybackOrderChanged " + order);

            // The negative volume and the two order names are just distinct values, so that each
            // argument can be told apart in the log.
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.VolumeChanged(-6.5));
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.PlaybackOrderChanged("Repeat"));
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.PlaybackFollowsCursorChanged(true));
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.CursorFollowsPlaybackChanged(false));
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.StopAfterCurrentChanged(true));
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.ActivePlaybackOrderChanged("Shuffle"));

            Assert.Equal(new[] { "VolumeChanged -6.5", "PlaybackOrderChanged Repeat", "PlaybackFollowsCursorChanged True", "CursorFollowsPlaybackChanged False", "StopAfterCurrentChanged True", "ActivePlaybackOrderChanged Shuffle" }, calls);
            ((IDisposable)events).Dispose();
        }

        [Fact]
        public void PlaylistsEventsReachTheirOwnHandlers()
        {
            Playlist07 playlist = new Player(".").Playlists.Add("Mix");
            EventSource source = new EventSource(typeof(_IVBPlaylistsEvents));
            _IVBPlaylistsEvents_Event events = ComEvents.Of<_IVBPlaylistsEvents_Event>(source);
            List<string> calls = new List<string>();
            List<Playlist07> playlists = new List<Playlist07>();
            events.PlaylistAdded += (index, list, name) => { calls.Add("PlaylistAdded " + index + " " + name); playlists.Add(list); };
            events.PlaylistRemoved += (index, list) => { calls.Add("PlaylistRemoved " + index); playlists.Add(list); };
            events.PlaylistRenamed += (index, list, name) => { calls.Add("PlaylistRenamed " + index + " " + name); playlists.Add(list); };
            // This event carries no playlist, so it adds nothing to playlists, which therefore
            // ends with four entries, one from each of the other events.
            events.PlaylistsReordered += (first, second) => calls.Add("PlaylistsReordered " + first + " " + second);
            events.PlaylistActivated += (index, list) => { calls.Add("PlaylistActivated " + index); playlists.Add(list); };

            // The indexes match no real playlist state; they are distinct numbers so that a
            // swapped or dropped argument changes the log.
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistAdded(1, playlist, "Mix"));
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistRemoved(2, playlist));
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistRenamed(3, playlist, "Other"));
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistsReordered(4, 7));
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistActivated(5, playlist));

            Assert.Equal(new[] { "PlaylistAdded 1 Mix", "PlaylistRemoved 2", "PlaylistRenamed 3 Other", "PlaylistsReordered 4 7", "PlaylistActivated 5" }, calls);
            // Assert.Same compares references, so each handler got the raised object itself and
            // not a wrapper or copy.
            Assert.All(playlists, list => Assert.Same(playlist, list));
            ((IDisposable)events).Dispose();
        }
    }
}
