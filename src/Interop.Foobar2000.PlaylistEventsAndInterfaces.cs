/*
 * Exposes a COM server's automation interfaces to .NET and turns its playlist connection-point
 * events into ordinary delegate calls. An event provider wraps the server object as an
 * IConnectionPointContainer. The first add_ call looks up the connection point by the event
 * interface's GUID. Each add_ then creates one sink helper, registers it with Advise, and stores
 * the returned cookie and the handler in that sink. When the server raises an event, COM calls the
 * sink, which forwards to its delegate if one is set; a matching remove_ unadvises that sink, and
 * removing the last sink releases the connection point so the next add_ looks it up again.
 */
namespace Foobar2000
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Reflection;
    using System.Threading;

    /// <summary>
    /// COM-visible sink handed to IConnectionPoint.Advise; ClassInterfaceType.None makes COM see
    /// only the event interface it implements, and FHidden keeps the type out of type-library
    /// browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IVBPlaylistsEvents_SinkHelper : _IVBPlaylistsEvents
    {
        /// <summary>
        /// One delegate field per event kind. The provider fills exactly one of them per sink, so a
        /// sink receives every event the source fires but forwards only the kind it was created
        /// for.
        /// </summary>
        public _IVBPlaylistsEvents_PlaylistAddedEventHandler m_PlaylistAddedDelegate;
        public _IVBPlaylistsEvents_PlaylistRemovedEventHandler m_PlaylistRemovedDelegate;
        public _IVBPlaylistsEvents_PlaylistRenamedEventHandler m_PlaylistRenamedDelegate;
        public _IVBPlaylistsEvents_PlaylistsReorderedEventHandler m_PlaylistsReorderedDelegate;
        public _IVBPlaylistsEvents_PlaylistActivatedEventHandler m_PlaylistActivatedDelegate;
        /// <summary>
        /// Cookie returned by Advise, later passed back to Unadvise to detach this sink; it stays 0
        /// until Advise succeeds.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The null check makes this a no-op in every sink that was created for another event kind,
        /// which is most sinks when several kinds are subscribed.
        /// </summary>
        public void PlaylistAdded(int index, Playlist07 playlist, string name)
        {
            if (this.m_PlaylistAddedDelegate != null)
            {
                this.m_PlaylistAddedDelegate(index, playlist, name);
            }
        }


        /// <summary>
        /// Same forwarding rule: the call is dropped unless this sink holds a PlaylistRemoved
        /// handler.
        /// </summary>
        public void PlaylistRemoved(int index, Playlist07 playlist)
        {
            if (this.m_PlaylistRemovedDelegate != null)
            {
                this.m_PlaylistRemovedDelegate(index, playlist);
            }
        }


        /// <summary>
        /// The name argument is passed through as received; nothing here checks it for null.
        /// </summary>
        public void PlaylistRenamed(int index, Playlist07 playlist, string name)
        {
            if (this.m_PlaylistRenamedDelegate != null)
            {
                this.m_PlaylistRenamedDelegate(index, playlist, name);
            }
        }


        /// <summary>
        /// Both positions are forwarded unchanged, with no range check on either value.
        /// </summary>
        public void PlaylistsReordered(int firstIndex, int secondIndex)
        {
            if (this.m_PlaylistsReorderedDelegate != null)
            {
                this.m_PlaylistsReorderedDelegate(firstIndex, secondIndex);
            }
        }


        /// <summary>
        /// Forwards only when this sink was created by add_PlaylistActivated.
        /// </summary>
        public void PlaylistActivated(int index, Playlist07 playlist)
        {
            if (this.m_PlaylistActivatedDelegate != null)
            {
                this.m_PlaylistActivatedDelegate(index, playlist);
            }
        }


        /// <summary>
        /// Internal, so only code in this assembly can create sinks. With every delegate null, each
        /// event method does nothing until the provider sets one field.
        /// </summary>
        internal _IVBPlaylistsEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_PlaylistAddedDelegate = null;
            this.m_PlaylistRemovedDelegate = null;
            this.m_PlaylistRenamedDelegate = null;
            this.m_PlaylistsReorderedDelegate = null;
            this.m_PlaylistActivatedDelegate = null;
        }
    }

    internal sealed partial class _IVBPlaylistsEvents_EventProvider : _IVBPlaylistsEvents_Event, IDisposable
    {
        /// <summary>
        /// Server object from the constructor; it is used only to find the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Advised sinks for all five event kinds in one list, in subscription order; null before
        /// the first add_ and again after the last sink is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means either not yet looked up or already released; every add_ tests this to decide
        /// whether to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;


        /// <summary>
        /// Looks up the connection point for the playlists event interface, by that interface's
        /// GUID.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            Guid eventsGuid = typeof(_IVBPlaylistsEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            // The list is created here rather than in the constructor, so it is reset together
            // with the connection point whenever the last sink goes.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each call advises a new sink, so adding the same delegate twice yields two sinks, two
        /// cookies and two calls per event.
        /// </summary>
        public void add_PlaylistAdded(_IVBPlaylistsEvents_PlaylistAddedEventHandler handler)
        {
            // Every add_ and remove_ locks on the provider, so the lazy Init and the list changes
            // cannot interleave between threads; finally releases the lock even if Advise throws.
            Monitor.Enter(this);
            try
            {
                if (null == this.m_ConnectionPoint)
                {
                    // Runs on the first subscription, and again after a remove_ has released the
                    // connection point.
                    this.Init();
                }
                _IVBPlaylistsEvents_SinkHelper sinkHelper = new _IVBPlaylistsEvents_SinkHelper();
                int cookie = 0;
                // If Advise throws, the sink never reaches the list, so there is nothing to undo.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The handler is set only after Advise returns, so an event arriving in between
                // finds a null field and is dropped by the sink.
                sinkHelper.m_PlaylistAddedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Detaches only the first sink whose added-handler equals handler (Delegate.Equals
        /// compares target and method). An unknown handler, or a call made before any add_, changes
        /// nothing.
        /// </summary>
        public void remove_PlaylistAdded(_IVBPlaylistsEvents_PlaylistAddedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null != this.m_aEventSinkHelpers)
                {
                    // Count is read once before the loop; this holds up only because the loop
                    // breaks right after RemoveAt and never reads past the removed slot.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _IVBPlaylistsEvents_SinkHelper sinkHelper = (_IVBPlaylistsEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if ((null != sinkHelper.m_PlaylistAddedDelegate) && sinkHelper.m_PlaylistAddedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The sink leaves the list before Unadvise runs, so it is gone from
                            // the list even if Unadvise throws.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // count is the size before removal, so count <= 1 means the list is
                            // now empty. Example: a lone PlaylistAdded subscriber gives count = 1;
                            // after RemoveAt the provider releases the connection point and nulls
                            // both fields, and a later add_ calls Init again.
                            if (count <= 1)
                            {
                                // ReleaseComObject drops this wrapper's reference to the
                                // connection point; the field is cleared next so the released
                                // object is not used again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_PlaylistAdded, but the handler goes into the sink's removed-event
        /// field.
        /// </summary>
        public void add_PlaylistRemoved(_IVBPlaylistsEvents_PlaylistRemovedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null == this.m_ConnectionPoint)
                {
                    this.Init();
                }
                _IVBPlaylistsEvents_SinkHelper sinkHelper = new _IVBPlaylistsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PlaylistRemovedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches only on the removed-event field, so a sink for another kind holding an equal
        /// delegate is never detached here.
        /// </summary>
        public void remove_PlaylistRemoved(_IVBPlaylistsEvents_PlaylistRemovedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null != this.m_aEventSinkHelpers)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _IVBPlaylistsEvents_SinkHelper sinkHelper = (_IVBPlaylistsEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if ((null != sinkHelper.m_PlaylistRemovedDelegate) && sinkHelper.m_PlaylistRemovedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The count covers sinks of every kind. Example: with one
                            // PlaylistAdded sink and one PlaylistRemoved sink, count is 2 here, so
                            // the connection point stays open for the remaining PlaylistAdded
                            // sink.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same subscription steps; the handler is stored in the renamed-event field.
        /// </summary>
        public void add_PlaylistRenamed(_IVBPlaylistsEvents_PlaylistRenamedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null == this.m_ConnectionPoint)
                {
                    this.Init();
                }
                _IVBPlaylistsEvents_SinkHelper sinkHelper = new _IVBPlaylistsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PlaylistRenamedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Detaches the first sink holding an equal renamed-event handler; the release rule again
        /// depends on the shared count.
        /// </summary>
        public void remove_PlaylistRenamed(_IVBPlaylistsEvents_PlaylistRenamedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null != this.m_aEventSinkHelpers)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _IVBPlaylistsEvents_SinkHelper sinkHelper = (_IVBPlaylistsEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if ((null != sinkHelper.m_PlaylistRenamedDelegate) && sinkHelper.m_PlaylistRenamedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same subscription steps; the handler is stored in the reordered-event field.
        /// </summary>
        public void add_PlaylistsReordered(_IVBPlaylistsEvents_PlaylistsReorderedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null == this.m_ConnectionPoint)
                {
                    this.Init();
                }
                _IVBPlaylistsEvents_SinkHelper sinkHelper = new _IVBPlaylistsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PlaylistsReorderedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Detaches the first sink holding an equal reordered-event handler.
        /// </summary>
        public void remove_PlaylistsReordered(_IVBPlaylistsEvents_PlaylistsReorderedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null != this.m_aEventSinkHelpers)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _IVBPlaylistsEvents_SinkHelper sinkHelper = (_IVBPlaylistsEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if ((null != sinkHelper.m_PlaylistsReorderedDelegate) && sinkHelper.m_PlaylistsReorderedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same subscription steps; the handler is stored in the activated-event field.
        /// </summary>
        public void add_PlaylistActivated(_IVBPlaylistsEvents_PlaylistActivatedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null == this.m_ConnectionPoint)
                {
                    this.Init();
                }
                _IVBPlaylistsEvents_SinkHelper sinkHelper = new _IVBPlaylistsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PlaylistActivatedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Detaches the first sink holding an equal activated-event handler; the last removal of
        /// any kind releases the connection point.
        /// </summary>
        public void remove_PlaylistActivated(_IVBPlaylistsEvents_PlaylistActivatedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (null != this.m_aEventSinkHelpers)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _IVBPlaylistsEvents_SinkHelper sinkHelper = (_IVBPlaylistsEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if ((null != sinkHelper.m_PlaylistActivatedDelegate) && sinkHelper.m_PlaylistActivatedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Finalize is protected, so it is reached through reflection. The call dispatches
        /// virtually, so any override on this instance runs, and SuppressFinalize then stops the
        /// garbage collector from running it a second time.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// The cast throws InvalidCastException if the object does not support
        /// IConnectionPointContainer. No connection point is looked up here; that waits for the
        /// first add_.
        /// </summary>
        public _IVBPlaylistsEvents_EventProvider(object connectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }
    }

    /// <summary>
    /// Sink for the per-playlist event interface; it carries only the Advise cookie and no handler
    /// fields.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IVBPlaylistEvents_SinkHelper : _IVBPlaylistEvents
    {
        /// <summary>
        /// Cookie from Advise; 0 until a successful Advise.
        /// </summary>
        public int m_dwCookie;

        internal _IVBPlaylistEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class _IVBPlaylistEvents_EventProvider : _IVBPlaylistEvents_Event, IDisposable
    {
        /// <summary>
        /// Same roles as in the playlists provider: the container from the constructor, the list of
        /// advised sinks, and the connection point that is looked up lazily.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Looks up the connection point by the per-playlist event interface's GUID and starts an
        /// empty sink list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            Guid eventsGuid = typeof(_IVBPlaylistEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Only stores the container; the cast fails at once if the object lacks
        /// IConnectionPointContainer.
        /// </summary>
        public _IVBPlaylistEvents_EventProvider(object connectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }

        /// <summary>
        /// Runs this instance's Finalize through reflection, then suppresses a later finalizer
        /// call.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Imported dual interface: declaration order maps to vtable slots and the DispIds to IDispatch
    /// calls, so neither can change without matching the server's type information.
    /// </summary>
    [Guid("0386897E-EB1A-4E20-810D-7BDCA4F2FF17"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport]
    public interface IVBMediaLibrary
    {
        [DispId(1)]
        void Rescan();
        /// <summary>
        /// strQuery is declared Optional and marshaled as a VARIANT (UnmanagedType.Struct on
        /// object), so callers may omit it or pass a boxed value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x65)]
        Tracks07 GetTracks([MarshalAs(UnmanagedType.Struct), In, Optional] object strQuery);
        /// <summary>
        /// The sort format travels as a BSTR; the query follows the same optional VARIANT rule as
        /// GetTracks.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x66)]
        Tracks07 GetSortedTracks([MarshalAs(UnmanagedType.BStr), In] string strSortFormat, [MarshalAs(UnmanagedType.Struct), In, Optional] object strQuery);
    }

    [Guid("EA5B418A-70A5-4962-B578-17F31A3536C2"), ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IVBPlayback
    {
        /// <summary>
        /// bPaused is a VARIANT rather than a bool, so the caller passes a boxed value.
        /// </summary>
        [DispId(1)]
        void Start([MarshalAs(UnmanagedType.Struct), In] object bPaused);
        [DispId(2)]
        void Stop();
        [DispId(3)]
        void Pause();
        [DispId(4)]
        void Next();
        [DispId(5)]
        void Previous();
        [DispId(6)]
        void Random();
        /// <summary>
        /// Takes an absolute position in seconds as a double; SeekRelative below takes an offset
        /// from the current position instead.
        /// </summary>
        [DispId(7)]
        void Seek([In] double dSecondsFromStart);
        [DispId(8)]
        void SeekRelative([In] double dSecondsFromCurrentPosition);
        /// <summary>
        /// The format string goes in and the result comes back as BSTRs, which the marshaler
        /// converts to and from .NET strings.
        /// </summary>
        [DispId(9)][return: MarshalAs(UnmanagedType.BStr)]
        string FormatTitle([MarshalAs(UnmanagedType.BStr), In] string strFormat);
        /// <summary>
        /// Same as FormatTitle, plus a display-level value passed by value.
        /// </summary>
        [DispId(10)][return: MarshalAs(UnmanagedType.BStr)]
        string FormatTitleEx([MarshalAs(UnmanagedType.BStr), In] string strFormat, [In] fbDisplayLevel lDisplayLevel);
    }

    [Guid("A94BE3F4-EA45-4D4C-AF02-7C7A398C224E"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport]
    public interface IVBPlaybackOrders : IEnumerable
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the server's IEnumVARIANT as an
        /// IEnumerator, which lets foreach run over this collection, and new hides
        /// IEnumerable.GetEnumerator so this COM slot is the one called.
        /// </summary>
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Name and GUID both travel as BSTR strings, so the GUID comes back in text form, not as a
        /// System.Guid.
        /// </summary>
        [DispId(2)][return: MarshalAs(UnmanagedType.BStr)]
        string GuidFromName([MarshalAs(UnmanagedType.BStr), In] string strName);
        [DispId(3)][return: MarshalAs(UnmanagedType.BStr)]
        string NameFromGuid([MarshalAs(UnmanagedType.BStr), In] string strGuid);
    }

    [Guid("E2AB4023-2E5B-4D97-A8DD-823175CBF573"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport]
    public interface IVBPlaylist
    {
        /// <summary>
        /// Same optional VARIANT query as the media library's GetTracks, here scoped to one
        /// playlist.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x65)]
        Tracks07 GetTracks([MarshalAs(UnmanagedType.Struct), In, Optional] object strQuery);
        [DispId(0x66)][return: MarshalAs(UnmanagedType.Interface)]
        Tracks07 GetSortedTracks([MarshalAs(UnmanagedType.BStr), In] string strSortFormat, [MarshalAs(UnmanagedType.Struct), In, Optional] object strQuery);
        /// <summary>
        /// The item index is passed by value; the bool result uses the default COM marshaling,
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(0x67)]
        bool DoDefaultAction([In] int lItemIndex);
    }

    [Guid("E4C39463-646A-49D5-9ADA-99EAEC162FF6"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport]
    public interface IVBPlaylists : IEnumerable
    {
        /// <summary>
        /// Same NEWENUM enumerator as IVBPlaybackOrders, so foreach works over the playlists.
        /// </summary>
        [DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// The default bActivate = false is compiled into each call site, so a caller that omits it
        /// always sends false.
        /// </summary>
        [DispId(3)][return: MarshalAs(UnmanagedType.Interface)]
        Playlist07 Add([MarshalAs(UnmanagedType.BStr), In] string strName, [In] bool bActivate = false);
        /// <summary>
        /// The playlist is passed as an interface pointer; the server's answer comes back as a
        /// bool.
        /// </summary>
        [DispId(4)]
        bool Remove([MarshalAs(UnmanagedType.Interface), In] Playlist07 oPlaylist);
        /// <summary>
        /// oReferencePlaylist is an optional VARIANT, unlike oPlaylist, which is passed as an
        /// interface pointer.
        /// </summary>
        [DispId(5)]
        void Move([MarshalAs(UnmanagedType.Interface), In] Playlist07 oPlaylist, [In] fbPosition lPosition, [MarshalAs(UnmanagedType.Struct), In, Optional] object oReferencePlaylist);
        /// <summary>
        /// Both strings travel as BSTRs; bActivate follows the same call-site default as Add.
        /// </summary>
        [DispId(6)][return: MarshalAs(UnmanagedType.Interface)]
        Playlist07 Load([MarshalAs(UnmanagedType.BStr), In] string strName, [MarshalAs(UnmanagedType.BStr), In] string strFilename, [In] bool bActivate = false);
        /// <summary>
        /// Takes a playlist interface pointer and a file name as a BSTR, and returns nothing.
        /// </summary>
        [DispId(7)]
        void Save([MarshalAs(UnmanagedType.Interface), In] Playlist07 oPlaylist, [MarshalAs(UnmanagedType.BStr), In] string strFilename);
        /// <summary>
        /// Query-based track lookup exposed on the playlists collection as well, with the same
        /// optional VARIANT argument.
        /// </summary>
        [DispId(0x65)][return: MarshalAs(UnmanagedType.Interface)]
        Tracks07 GetTracks([MarshalAs(UnmanagedType.Struct), In, Optional] object strQuery);
        [DispId(0x66)][return: MarshalAs(UnmanagedType.Interface)]
        Tracks07 GetSortedTracks([MarshalAs(UnmanagedType.BStr), In] string strSortFormat, [MarshalAs(UnmanagedType.Struct), In, Optional] object strQuery);
    }

    /// <summary>
    /// Single-method dual interface; FormatTitle sends and returns BSTRs, like the playback
    /// version.
    /// </summary>
    [Guid("6D590032-BA42-41CA-866C-321E2B511A62"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), ComImport]
    public interface IVBTrack
    {
        [DispId(3)][return: MarshalAs(UnmanagedType.BStr)]
        string FormatTitle([MarshalAs(UnmanagedType.BStr), In] string strFormat);
    }
}
