// Stand-in for the player's playback control, which can't run here: it "plays" the items of the
// active playlist in memory and raises the playback events.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using Foobar2000;

    public sealed class Playback : EventSource, IVBPlayback
    {
        private readonly Playlists playlists;
        private readonly Random random = new Random();
        private int index;
        private bool paused;
        private double position;

        internal Playback(Playlists playlists)
            : base(typeof(_IVBPlaybackEvents))
        {
            this.playlists = playlists;
        }

        internal bool Playing { get; private set; }

        private List<Track> Items
        {
            get { return this.playlists.Active == null ? new List<Track>() : this.playlists.Active.Items; }
        }

        public void Start(object bPaused)
        {
            if (!this.Playing)
            {
                this.index = 0;
                this.position = 0;
                this.Playing = true;
            }
            this.paused = (bool)bPaused;
            this.Raise<_IVBPlaybackEvents>(sink => sink.Started(this.paused));
        }

        public void Stop()
        {
            this.Halt(fbStopReason.fbStopReasonUser);
        }

        public void Pause()
        {
            this.paused = !this.paused;
            this.Raise<_IVBPlaybackEvents>(sink => sink.Paused(this.paused));
        }

        public void Next()
        {
            if (this.index + 1 < this.Items.Count)
            {
                this.Play(this.index + 1);
            }
            else
            {
                this.Halt(fbStopReason.fbStopReasonEOF);
            }
        }

        public void Previous()
        {
            if (this.index > 0)
            {
                this.Play(this.index - 1);
            }
        }

        public void Random()
        {
            this.Play(this.random.Next(this.Items.Count));
        }

        public void Seek(double dSecondsFromStart)
        {
            this.position = dSecondsFromStart;
            this.Raise<_IVBPlaybackEvents>(sink => sink.PositionChanged(this.position, true));
        }

        public void SeekRelative(double dSecondsFromCurrentPosition)
        {
            this.Seek(Math.Max(0, this.position + dSecondsFromCurrentPosition));
        }

        public string FormatTitle(string strFormat)
        {
            return this.FormatTitleEx(strFormat, fbDisplayLevel.fbDisplayLevelAll);
        }

        public string FormatTitleEx(string strFormat, fbDisplayLevel lDisplayLevel)
        {
            if (!this.Playing || this.index >= this.Items.Count)
            {
                return "";
            }
            int seconds = (int)this.position;
            return this.Items[this.index].Format(strFormat, lDisplayLevel == fbDisplayLevel.fbDisplayLevelNone ? "" : string.Format("{0}:{1:00}", seconds / 60, seconds % 60));
        }

        /// <summary>Plays item index of the active playlist from its start.</summary>
        internal void Play(int index)
        {
            this.index = index;
            this.position = 0;
            this.Playing = true;
            this.Raise<_IVBPlaybackEvents>(sink => sink.TrackChanged(true));
        }

        private void Halt(fbStopReason reason)
        {
            this.Playing = false;
            this.paused = false;
            this.position = 0;
            this.Raise<_IVBPlaybackEvents>(sink => sink.Stopped(reason));
        }
    }
}
