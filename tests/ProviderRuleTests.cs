/*
 * Checks, through the counters of a ConnectionPoint, how the typed event adapters attach to and
 * detach from an EventSource. The first handler added for an interface looks the point up, and
 * removing the last handler for that interface brings Sinks and References to zero. The next add
 * then looks the point up again. The tests also cover a handler added twice, removes that match
 * nothing, a handler of another event keeping the point, and Dispose detaching every handler while
 * leaving the adapter usable.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using Foobar2000;
    using Stubs;
    using Xunit;

    /// <summary>How the providers advise, unadvise and release the connection point.</summary>
    public class ProviderRuleTests
    {
        [Fact]
        public void LastRemoveReleasesTheConnectionPointAndTheNextAddLooksItUpAgain()
        {
            EventSource source = new EventSource(typeof(_IVBPlaybackEvents));
            ConnectionPoint point = source.PointOf<_IVBPlaybackEvents>();
            _IVBPlaybackEvents_Event events = ComEvents.Of<_IVBPlaybackEvents_Event>(source);
            List<bool> started = new List<bool>();
            _IVBPlaybackEvents_StartedEventHandler handler = value => started.Add(value);

            events.Started += handler;
            events.Started -= handler;
            // Removing the only handler brings both counts back to zero, so the raise below
            // reaches no one.
            Assert.Equal(0, point.Sinks);
            Assert.Equal(0, point.References);
            source.Raise<_IVBPlaybackEvents>(sink => sink.Started(true));

            events.Started += handler;
            // One lookup for the first add and one for this add after the release.
            Assert.Equal(2, point.Lookups);
            source.Raise<_IVBPlaybackEvents>(sink => sink.Started(false));
            // Only the second raise arrived; the true raised while detached was lost, not queued.
            Assert.Equal(new[] { false }, started);
            events.Started -= handler;
        }

        [Fact]
        public void HandlerAddedTwiceIsCalledTwiceAndNeedsTwoRemoves()
        {
            EventSource source = new EventSource(typeof(_IVBPlaylistsEvents));
            ConnectionPoint point = source.PointOf<_IVBPlaylistsEvents>();
            _IVBPlaylistsEvents_Event events = ComEvents.Of<_IVBPlaylistsEvents_Event>(source);
            List<int> reordered = new List<int>();
            _IVBPlaylistsEvents_PlaylistsReorderedEventHandler handler = (first, second) => reordered.Add(first);

            events.PlaylistsReordered += handler;
            // The same delegate added twice is attached twice and called once per add, so one
            // raise logs 1 twice.
            events.PlaylistsReordered += handler;
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistsReordered(1, 2));
            Assert.Equal(new[] { 1, 1 }, reordered);

            events.PlaylistsReordered -= handler;
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistsReordered(3, 4));
            Assert.Equal(new[] { 1, 1, 3 }, reordered);
            // One add still remains, so the point is still referenced.
            Assert.NotEqual(0, point.References);

            events.PlaylistsReordered -= handler;
            Assert.Equal(0, point.Sinks);
            Assert.Equal(0, point.References);
        }

        [Fact]
        public void RemovingAnUnknownHandlerOrBeforeTheFirstAddChangesNothing()
        {
            EventSource source = new EventSource(typeof(_IVBPlaybackSettingsEvents));
            ConnectionPoint point = source.PointOf<_IVBPlaybackSettingsEvents>();
            _IVBPlaybackSettingsEvents_Event events = ComEvents.Of<_IVBPlaybackSettingsEvents_Event>(source);
            List<double> volumes = new List<double>();
            _IVBPlaybackSettingsEvents_VolumeChangedEventHandler handler = volume => volumes.Add(volume);

            events.VolumeChanged -= handler;
            // A remove before any add does not look the point up.
            Assert.Equal(0, point.Lookups);

            events.VolumeChanged += handler;
            // A new lambda is a different delegate from handler, so this remove matches nothing;
            // neither does the next one, for an event with no handler at all.
            events.VolumeChanged -= volume => volumes.Add(-volume);
            events.StopAfterCurrentChanged -= value => volumes.Add(0);
            Assert.Equal(1, point.Sinks);
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.VolumeChanged(-3));
            // Only the original handler ran; the negating one would have logged 3.
            Assert.Equal(new[] { -3.0 }, volumes);
            events.VolumeChanged -= handler;
        }

        [Fact]
        public void ConnectionPointStaysWhileASinkOfAnotherEventRemains()
        {
            EventSource source = new EventSource(typeof(_IVBPlaybackEvents));
            ConnectionPoint point = source.PointOf<_IVBPlaybackEvents>();
            _IVBPlaybackEvents_Event events = ComEvents.Of<_IVBPlaybackEvents_Event>(source);
            List<fbStopReason> stopped = new List<fbStopReason>();
            _IVBPlaybackEvents_StartedEventHandler started = value => { };
            _IVBPlaybackEvents_StoppedEventHandler stoppedHandler = reason => stopped.Add(reason);

            events.Started += started;
            events.Stopped += stoppedHandler;
            // Stopped's handler still holds the point, so removing Started leaves one sink and the
            // reference in place.
            events.Started -= started;
            Assert.Equal(1, point.Sinks);
            Assert.NotEqual(0, point.References);
            source.Raise<_IVBPlaybackEvents>(sink => sink.Stopped(fbStopReason.fbStopReasonUser));
            Assert.Equal(fbStopReason.fbStopReasonUser, Assert.Single(stopped));

            events.Stopped -= stoppedHandler;
            // With the last handler of either event gone, the reference drops.
            Assert.Equal(0, point.References);
        }

        [Fact]
        public void DisposeUnadvisesEverySinkAndAnAddAfterItStartsAfresh()
        {
            // One source serving all three interfaces, each with its own connection point and
            // adapter.
            EventSource source = new EventSource(typeof(_IVBPlaybackEvents), typeof(_IVBPlaybackSettingsEvents), typeof(_IVBPlaylistsEvents));
            _IVBPlaybackEvents_Event playback = ComEvents.Of<_IVBPlaybackEvents_Event>(source);
            _IVBPlaybackSettingsEvents_Event settings = ComEvents.Of<_IVBPlaybackSettingsEvents_Event>(source);
            _IVBPlaylistsEvents_Event playlists = ComEvents.Of<_IVBPlaylistsEvents_Event>(source);
            List<string> calls = new List<string>();
            playback.InfoChanged += () => calls.Add("InfoChanged");
            playback.Paused += value => calls.Add("Paused");
            settings.VolumeChanged += volume => calls.Add("VolumeChanged");
            settings.StopAfterCurrentChanged += value => calls.Add("StopAfterCurrentChanged");
            playlists.PlaylistRemoved += (index, playlist) => calls.Add("PlaylistRemoved");
            playlists.PlaylistsReordered += (first, second) => calls.Add("PlaylistsReordered");

            ((IDisposable)playback).Dispose();
            ((IDisposable)settings).Dispose();
            ((IDisposable)playlists).Dispose();
            // Disposing each adapter leaves its point with no sinks and no references.
            foreach (ConnectionPoint point in new[] { source.PointOf<_IVBPlaybackEvents>(), source.PointOf<_IVBPlaybackSettingsEvents>(), source.PointOf<_IVBPlaylistsEvents>() })
            {
                Assert.Equal(0, point.Sinks);
                Assert.Equal(0, point.References);
            }
            source.Raise<_IVBPlaybackEvents>(sink => sink.InfoChanged());
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.VolumeChanged(1));
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistsReordered(0, 1));
            // None of the old handlers ran, InfoChanged's included.
            Assert.Empty(calls);

            // Adding after Dispose attaches again on the same adapter, and only these new handlers
            // log.
            playback.InfoChanged += () => calls.Add("InfoChanged again");
            settings.VolumeChanged += volume => calls.Add("VolumeChanged again");
            playlists.PlaylistsReordered += (first, second) => calls.Add("PlaylistsReordered again");
            source.Raise<_IVBPlaybackEvents>(sink => sink.InfoChanged());
            source.Raise<_IVBPlaybackSettingsEvents>(sink => sink.VolumeChanged(1));
            source.Raise<_IVBPlaylistsEvents>(sink => sink.PlaylistsReordered(0, 1));
            Assert.Equal(new[] { "InfoChanged again", "VolumeChanged again", "PlaylistsReordered again" }, calls);
            ((IDisposable)playback).Dispose();
            ((IDisposable)settings).Dispose();
            ((IDisposable)playlists).Dispose();
        }
    }
}
