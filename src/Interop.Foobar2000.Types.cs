/*
 * Declares the COM interop types for the player's automation events and track lists. The player
 * calls the methods of the three source dispinterfaces on each advised sink, by DispId. Each such
 * method has a delegate with the same parameters, and each source interface has an _Event
 * interface whose ComEventInterfaceAttribute names the provider class that carries its events.
 * Adding or removing a handler on an _Event interface goes through the provider's explicit event
 * accessors to its add_X and remove_X methods. The provider's finalizer, under a lock on the
 * provider, unadvises each sink helper's cookie and releases the connection point held in
 * m_ConnectionPoint.
 */
namespace Foobar2000
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// The numbers are what crosses COM in Stopped's reason argument, so they must match the
    /// player's values. The stub raises fbStopReasonUser from Stop and fbStopReasonEOF when Next
    /// runs past the last item.
    /// </summary>
    public enum fbStopReason
    {
        fbStopReasonUser = 0,
        fbStopReasonEOF = 1
    }

    /// <summary>
    /// Chosen by FormatTitleEx's second argument. In the stub, fbDisplayLevelNone leaves the
    /// minutes:seconds playback time out of what the track formats, while FormatTitle always asks
    /// for fbDisplayLevelAll.
    /// </summary>
    public enum fbDisplayLevel
    {
        fbDisplayLevelNone = 0,
        fbDisplayLevelAll = 1
    }

    public enum fbPosition
    {
        fbPositionBefore = 0,
        fbPositionAfter = 1
    }

    /// <summary>
    /// Source interfaces the player calls on each advised sink. Pure dispinterfaces: only the
    /// DispIds bind, in the order the sink helpers implement them.
    /// </summary>
    [Guid("7D6B3A92-4421-49D9-A111-4D16EF7144CA"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _IVBPlaybackEvents
    {
        /// <summary>
        /// The player binds each call by this DispId, not by the method's name or place, so
        /// renumbering one sends the player's call to another handler. Started's flag is the paused
        /// state: the stub raises Started(paused) and Program prints it that way.
        /// </summary>
        [DispId(1)]
        void Started([In] bool value);
        [DispId(2)]
        void Stopped([In] fbStopReason reason);
        [DispId(3)]
        void Paused([In] bool value);
        [DispId(4)]
        void TrackChanged([In] bool value);
        [DispId(5)]
        void InfoChanged();
        /// <summary>
        /// position is in seconds from the track's start: the stub's Seek(75) raises
        /// PositionChanged(75, true).
        /// </summary>
        [DispId(6)]
        void PositionChanged([In] double position, [In] bool value);
    }

    /// <summary>
    /// Each method receives the setting's new value; the stub's Settings raises one call for each
    /// property set.
    /// </summary>
    [Guid("831AE6D1-6EBF-488D-9274-A5523CBB29B7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _IVBPlaybackSettingsEvents
    {
        [DispId(1)]
        void VolumeChanged([In] double volume);
        /// <summary>
        /// The order name arrives as a BSTR and reaches the handler as a .NET string.
        /// </summary>
        [DispId(2)]
        void PlaybackOrderChanged([MarshalAs(UnmanagedType.BStr), In] string order);
        [DispId(3)]
        void PlaybackFollowsCursorChanged([In] bool value);
        [DispId(4)]
        void CursorFollowsPlaybackChanged([In] bool value);
        [DispId(5)]
        void StopAfterCurrentChanged([In] bool value);
        [DispId(6)]
        void ActivePlaybackOrderChanged([MarshalAs(UnmanagedType.BStr), In] string order);
    }

    [Guid("C9F6EDD0-2BFD-46DB-A580-4941EAE782D0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _IVBPlaylistsEvents
    {
        /// <summary>
        /// The playlist arrives as a COM interface pointer and is wrapped as Playlist07, so a
        /// handler can call the playlist's methods. The index and name come beside it.
        /// </summary>
        [DispId(1)]
        void PlaylistAdded([In] int index, [MarshalAs(UnmanagedType.Interface), In] Playlist07 playlist, [MarshalAs(UnmanagedType.BStr), In] string name);
        [DispId(2)]
        void PlaylistRemoved([In] int index, [MarshalAs(UnmanagedType.Interface), In] Playlist07 playlist);
        [DispId(3)]
        void PlaylistRenamed([In] int index, [MarshalAs(UnmanagedType.Interface), In] Playlist07 playlist, [MarshalAs(UnmanagedType.BStr), In] string name);
        [DispId(4)]
        void PlaylistsReordered([In] int firstIndex, [In] int secondIndex);
        [DispId(5)]
        void PlaylistActivated([In] int index, [MarshalAs(UnmanagedType.Interface), In] Playlist07 playlist);
    }

    /// <summary>
    /// Declares no methods, so a sink advised on it is never called, and _IVBPlaylistEvents_Event
    /// likewise declares no events.
    /// </summary>
    [Guid("B38E3232-B271-4072-BA59-47614658FD60"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface _IVBPlaylistEvents
    {
    }

    /// <summary>
    /// Each delegate has the parameter list of the source method it is named after, and that is the
    /// type the provider's add_X and remove_X take. ComVisible(false) keeps these managed-only
    /// types out of what .NET exposes to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVBPlaybackEvents_StartedEventHandler(bool value);
    [ComVisible(false)]
    public delegate void _IVBPlaybackEvents_StoppedEventHandler(fbStopReason reason);
    [ComVisible(false)]
    public delegate void _IVBPlaybackEvents_PausedEventHandler(bool value);
    [ComVisible(false)]
    public delegate void _IVBPlaybackEvents_TrackChangedEventHandler(bool value);
    [ComVisible(false)]
    public delegate void _IVBPlaybackEvents_InfoChangedEventHandler();
    [ComVisible(false)]
    public delegate void _IVBPlaybackEvents_PositionChangedEventHandler(double position, bool value);
    [ComVisible(false)]
    public delegate void _IVBPlaybackSettingsEvents_VolumeChangedEventHandler(double volume);
    [ComVisible(false)]
    public delegate void _IVBPlaybackSettingsEvents_PlaybackOrderChangedEventHandler(string order);
    [ComVisible(false)]
    public delegate void _IVBPlaybackSettingsEvents_PlaybackFollowsCursorChangedEventHandler(bool value);
    [ComVisible(false)]
    public delegate void _IVBPlaybackSettingsEvents_CursorFollowsPlaybackChangedEventHandler(bool value);
    [ComVisible(false)]
    public delegate void _IVBPlaybackSettingsEvents_StopAfterCurrentChangedEventHandler(bool value);
    [ComVisible(false)]
    public delegate void _IVBPlaybackSettingsEvents_ActivePlaybackOrderChangedEventHandler(string order);
    [ComVisible(false)]
    public delegate void _IVBPlaylistsEvents_PlaylistAddedEventHandler(int index, Playlist07 playlist, string name);
    [ComVisible(false)]
    public delegate void _IVBPlaylistsEvents_PlaylistRemovedEventHandler(int index, Playlist07 playlist);
    [ComVisible(false)]
    public delegate void _IVBPlaylistsEvents_PlaylistRenamedEventHandler(int index, Playlist07 playlist, string name);
    [ComVisible(false)]
    public delegate void _IVBPlaylistsEvents_PlaylistsReorderedEventHandler(int firstIndex, int secondIndex);
    [ComVisible(false)]
    public delegate void _IVBPlaylistsEvents_PlaylistActivatedEventHandler(int index, Playlist07 playlist);

    /// <summary>
    /// The .NET face of each source interface. The attribute names the provider that the runtime
    /// creates for a source object when a handler is first added.
    /// </summary>
    [ComEventInterface(typeof(_IVBPlaybackEvents), typeof(_IVBPlaybackEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IVBPlaybackEvents_Event
    {
        /// <summary>
        /// One event for each source method, with the matching delegate; Program adds a handler to
        /// all six.
        /// </summary>
        event _IVBPlaybackEvents_StartedEventHandler Started;
        event _IVBPlaybackEvents_StoppedEventHandler Stopped;
        event _IVBPlaybackEvents_PausedEventHandler Paused;
        event _IVBPlaybackEvents_TrackChangedEventHandler TrackChanged;
        event _IVBPlaybackEvents_InfoChangedEventHandler InfoChanged;
        event _IVBPlaybackEvents_PositionChangedEventHandler PositionChanged;
    }

    [ComEventInterface(typeof(_IVBPlaybackSettingsEvents), typeof(_IVBPlaybackSettingsEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IVBPlaybackSettingsEvents_Event
    {
        event _IVBPlaybackSettingsEvents_VolumeChangedEventHandler VolumeChanged;
        event _IVBPlaybackSettingsEvents_PlaybackOrderChangedEventHandler PlaybackOrderChanged;
        event _IVBPlaybackSettingsEvents_PlaybackFollowsCursorChangedEventHandler PlaybackFollowsCursorChanged;
        event _IVBPlaybackSettingsEvents_CursorFollowsPlaybackChangedEventHandler CursorFollowsPlaybackChanged;
        event _IVBPlaybackSettingsEvents_StopAfterCurrentChangedEventHandler StopAfterCurrentChanged;
        event _IVBPlaybackSettingsEvents_ActivePlaybackOrderChangedEventHandler ActivePlaybackOrderChanged;
    }

    /// <summary>
    /// Program adds handlers to all five, through ComEvents.Of on player.Playlists.
    /// </summary>
    [ComEventInterface(typeof(_IVBPlaylistsEvents), typeof(_IVBPlaylistsEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IVBPlaylistsEvents_Event
    {
        event _IVBPlaylistsEvents_PlaylistAddedEventHandler PlaylistAdded;
        event _IVBPlaylistsEvents_PlaylistRemovedEventHandler PlaylistRemoved;
        event _IVBPlaylistsEvents_PlaylistRenamedEventHandler PlaylistRenamed;
        event _IVBPlaylistsEvents_PlaylistsReorderedEventHandler PlaylistsReordered;
        event _IVBPlaylistsEvents_PlaylistActivatedEventHandler PlaylistActivated;
    }

    [ComEventInterface(typeof(_IVBPlaylistEvents), typeof(_IVBPlaylistEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IVBPlaylistEvents_Event
    {
    }

    /// <summary>
    /// The playlist object as the player hands it out: its methods and its (empty) events.
    /// </summary>
    [ComImport, Guid("E2AB4023-2E5B-4D97-A8DD-823175CBF573")]
    public interface Playlist07 : IVBPlaylist, _IVBPlaylistEvents_Event
    {
    }

    /// <summary>
    /// Deriving from IEnumerable lets foreach and LINQ's Cast run over a track list, as Program
    /// does with the library's sorted tracks. DispId -4 marks GetEnumerator as the COM new-enum
    /// member.
    /// </summary>
    [Guid("EB5D9771-2846-4533-BF67-6659EBDB3707"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport]
    public interface IVBTracks : IEnumerable
    {
        /// <summary>
        /// Yields the IVBTrack objects, through the same COM enumerator wrapping as the playlists.
        /// </summary>
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Carries IVBTracks's GUID and adds no members, so it is the same COM interface under the name
    /// that the library's GetTracks and GetSortedTracks return.
    /// </summary>
    [ComImport, Guid("EB5D9771-2846-4533-BF67-6659EBDB3707")]
    public interface Tracks07 : IVBTracks
    {
    }

    /// <summary>
    /// C# does not let the providers' add_X and remove_X methods implement the events, so each
    /// event hands on to them. The finalizers detach what the last remove would.
    /// </summary>
    internal sealed partial class _IVBPlaybackEvents_EventProvider
    {
        /// <summary>
        /// Explicit implementations, so these events are reachable only through
        /// _IVBPlaybackEvents_Event, the type ComEvents.Of returns. Each accessor passes the
        /// handler on unchanged to add_X or remove_X.
        /// </summary>
        event _IVBPlaybackEvents_StartedEventHandler _IVBPlaybackEvents_Event.Started { add { this.add_Started(value); } remove { this.remove_Started(value); } }
        event _IVBPlaybackEvents_StoppedEventHandler _IVBPlaybackEvents_Event.Stopped { add { this.add_Stopped(value); } remove { this.remove_Stopped(value); } }
        event _IVBPlaybackEvents_PausedEventHandler _IVBPlaybackEvents_Event.Paused { add { this.add_Paused(value); } remove { this.remove_Paused(value); } }
        event _IVBPlaybackEvents_TrackChangedEventHandler _IVBPlaybackEvents_Event.TrackChanged { add { this.add_TrackChanged(value); } remove { this.remove_TrackChanged(value); } }
        event _IVBPlaybackEvents_InfoChangedEventHandler _IVBPlaybackEvents_Event.InfoChanged { add { this.add_InfoChanged(value); } remove { this.remove_InfoChanged(value); } }
        event _IVBPlaybackEvents_PositionChangedEventHandler _IVBPlaybackEvents_Event.PositionChanged { add { this.add_PositionChanged(value); } remove { this.remove_PositionChanged(value); } }

        /// <summary>
        /// Runs on the finalizer thread. It takes the provider's own monitor so that it cannot
        /// interleave with other code that locks the same provider.
        /// </summary>
        ~_IVBPlaybackEvents_EventProvider()
        {
            Monitor.Enter(this);
            try
            {
                // Null when no connection point was ever obtained or a teardown already ran;
                // either way there is nothing to undo.
                if (null != this.m_ConnectionPoint)
                {
                    // Each sink helper holds the cookie that Advise returned for it. Unadvise with
                    // that cookie detaches the sink, so the player stops calling a helper whose
                    // provider is going away.
                    foreach (_IVBPlaybackEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Releases the RCW's reference so the provider no longer holds the connection
                    // point. As the ComEvents note explains, Mono aborts if a provider that still
                    // holds one is finalized after its RCW.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    // Clearing both fields makes any later teardown find null and skip the loop.
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Exit sits in finally so the monitor is released even when the catch has
                // swallowed a failure. The catch is there because an exception escaping a
                // finalizer would end the process.
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IVBPlaybackSettingsEvents_EventProvider
    {
        event _IVBPlaybackSettingsEvents_VolumeChangedEventHandler _IVBPlaybackSettingsEvents_Event.VolumeChanged { add { this.add_VolumeChanged(value); } remove { this.remove_VolumeChanged(value); } }
        event _IVBPlaybackSettingsEvents_PlaybackOrderChangedEventHandler _IVBPlaybackSettingsEvents_Event.PlaybackOrderChanged { add { this.add_PlaybackOrderChanged(value); } remove { this.remove_PlaybackOrderChanged(value); } }
        event _IVBPlaybackSettingsEvents_PlaybackFollowsCursorChangedEventHandler _IVBPlaybackSettingsEvents_Event.PlaybackFollowsCursorChanged { add { this.add_PlaybackFollowsCursorChanged(value); } remove { this.remove_PlaybackFollowsCursorChanged(value); } }
        event _IVBPlaybackSettingsEvents_CursorFollowsPlaybackChangedEventHandler _IVBPlaybackSettingsEvents_Event.CursorFollowsPlaybackChanged { add { this.add_CursorFollowsPlaybackChanged(value); } remove { this.remove_CursorFollowsPlaybackChanged(value); } }
        event _IVBPlaybackSettingsEvents_StopAfterCurrentChangedEventHandler _IVBPlaybackSettingsEvents_Event.StopAfterCurrentChanged { add { this.add_StopAfterCurrentChanged(value); } remove { this.remove_StopAfterCurrentChanged(value); } }
        event _IVBPlaybackSettingsEvents_ActivePlaybackOrderChangedEventHandler _IVBPlaybackSettingsEvents_Event.ActivePlaybackOrderChanged { add { this.add_ActivePlaybackOrderChanged(value); } remove { this.remove_ActivePlaybackOrderChanged(value); } }

        /// <summary>
        /// Same teardown as the playback provider's finalizer, applied to the settings sink
        /// helpers.
        /// </summary>
        ~_IVBPlaybackSettingsEvents_EventProvider()
        {
            Monitor.Enter(this);
            try
            {
                if (null != this.m_ConnectionPoint)
                {
                    foreach (_IVBPlaybackSettingsEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IVBPlaylistsEvents_EventProvider
    {
        event _IVBPlaylistsEvents_PlaylistAddedEventHandler _IVBPlaylistsEvents_Event.PlaylistAdded { add { this.add_PlaylistAdded(value); } remove { this.remove_PlaylistAdded(value); } }
        event _IVBPlaylistsEvents_PlaylistRemovedEventHandler _IVBPlaylistsEvents_Event.PlaylistRemoved { add { this.add_PlaylistRemoved(value); } remove { this.remove_PlaylistRemoved(value); } }
        event _IVBPlaylistsEvents_PlaylistRenamedEventHandler _IVBPlaylistsEvents_Event.PlaylistRenamed { add { this.add_PlaylistRenamed(value); } remove { this.remove_PlaylistRenamed(value); } }
        event _IVBPlaylistsEvents_PlaylistsReorderedEventHandler _IVBPlaylistsEvents_Event.PlaylistsReordered { add { this.add_PlaylistsReordered(value); } remove { this.remove_PlaylistsReordered(value); } }
        event _IVBPlaylistsEvents_PlaylistActivatedEventHandler _IVBPlaylistsEvents_Event.PlaylistActivated { add { this.add_PlaylistActivated(value); } remove { this.remove_PlaylistActivated(value); } }

        /// <summary>
        /// Same teardown as the playback provider's finalizer, applied to the playlists sink
        /// helpers.
        /// </summary>
        ~_IVBPlaylistsEvents_EventProvider()
        {
            Monitor.Enter(this);
            try
            {
                if (null != this.m_ConnectionPoint)
                {
                    foreach (_IVBPlaylistsEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
