/*
 * Bridges two COM connection-point event interfaces of the player into .NET delegate events. Each
 * add_ method locks its provider, looks up the connection point on first use, creates a fresh sink
 * helper, registers it with Advise, and stores the returned cookie and one handler in that helper,
 * which it then keeps in a shared list. When the COM source raises an event it calls every advised
 * sink. Each sink forwards the event only if it holds a delegate for that kind. Each remove_
 * method finds the first helper whose delegate for that event equals the handler and unadvises it
 * by its cookie. Once the list has emptied, it releases the connection point, so the next add
 * looks it up again.
 */
namespace Foobar2000 {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// COM-facing sink for the playback event interface, with one instance advised per subscribed
    /// handler. The attributes hide it in type libraries and suppress a generated class interface,
    /// so COM reaches it only through the event interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IVBPlaybackEvents_SinkHelper : _IVBPlaybackEvents {
        
        /// <summary>
        /// The provider's add_ methods set one of these six delegate fields per helper and leave
        /// the rest null. The helper still receives every playback event from the source but
        /// forwards only the kind it was created for.
        /// </summary>
        public _IVBPlaybackEvents_StartedEventHandler m_StartedDelegate;
        
        public _IVBPlaybackEvents_StoppedEventHandler m_StoppedDelegate;
        
        public _IVBPlaybackEvents_PausedEventHandler m_PausedDelegate;
        
        public _IVBPlaybackEvents_TrackChangedEventHandler m_TrackChangedDelegate;
        
        public _IVBPlaybackEvents_InfoChangedEventHandler m_InfoChangedDelegate;
        
        public _IVBPlaybackEvents_PositionChangedEventHandler m_PositionChangedDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this sink. The provider's remove_ methods
        /// pass it back to Unadvise, so it is the only link between this helper and its
        /// registration at the source.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Called by the COM source. The null check makes this a no-op on helpers subscribed to
        /// another event. It also makes it a no-op if the source calls in after Advise but before
        /// the provider has stored the delegate.
        /// </summary>
        public void Started(bool value) {
            if ((this.m_StartedDelegate != null)) {
                this.m_StartedDelegate(value);
            }
        }
        
        /// <summary>
        /// The stop reason is handed to the handler unchanged, with no mapping or filtering of its
        /// value.
        /// </summary>
        public void Stopped(fbStopReason reason) {
            if ((this.m_StoppedDelegate != null)) {
                this.m_StoppedDelegate(reason);
            }
        }
        
        /// <summary>
        /// Same forwarding rule as Started: nothing happens unless the Paused delegate field is
        /// set, which add_Paused does for the helper it creates.
        /// </summary>
        public void Paused(bool value) {
            if ((this.m_PausedDelegate != null)) {
                this.m_PausedDelegate(value);
            }
        }
        
        /// <summary>
        /// Forwards the flag as received. Helpers created for Started, Paused and the other kinds
        /// also get this call and drop it here.
        /// </summary>
        public void TrackChanged(bool value) {
            if ((this.m_TrackChangedDelegate != null)) {
                this.m_TrackChangedDelegate(value);
            }
        }
        
        /// <summary>
        /// Takes no arguments from the source, so the handler is only told that a change happened,
        /// not what changed.
        /// </summary>
        public void InfoChanged() {
            if ((this.m_InfoChangedDelegate != null)) {
                this.m_InfoChangedDelegate();
            }
        }
        
        /// <summary>
        /// Both values reach the handler in the order they arrive. No conversion or range check is
        /// applied to the position here.
        /// </summary>
        public void PositionChanged(double position, bool value) {
            if ((this.m_PositionChangedDelegate != null)) {
                this.m_PositionChangedDelegate(position, value);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create helpers. These assignments match the
        /// field defaults; the provider fills in the cookie and exactly one delegate after Advise
        /// returns.
        /// </summary>
        internal _IVBPlaybackEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_StartedDelegate = null;
            this.m_StoppedDelegate = null;
            this.m_PausedDelegate = null;
            this.m_TrackChangedDelegate = null;
            this.m_InfoChangedDelegate = null;
            this.m_PositionChangedDelegate = null;
        }
    }
    
    /// <summary>
    /// Settings counterpart of the playback sink: one advised instance per subscribed handler, each
    /// forwarding a settings event only when its own delegate field for that event is set.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IVBPlaybackSettingsEvents_SinkHelper : _IVBPlaybackSettingsEvents {
        
        /// <summary>
        /// As in the playback sink, the settings provider sets one of these six fields per helper
        /// and the others stay null.
        /// </summary>
        public _IVBPlaybackSettingsEvents_VolumeChangedEventHandler m_VolumeChangedDelegate;
        
        public _IVBPlaybackSettingsEvents_PlaybackOrderChangedEventHandler m_PlaybackOrderChangedDelegate;
        
        public _IVBPlaybackSettingsEvents_PlaybackFollowsCursorChangedEventHandler m_PlaybackFollowsCursorChangedDelegate;
        
        public _IVBPlaybackSettingsEvents_CursorFollowsPlaybackChangedEventHandler m_CursorFollowsPlaybackChangedDelegate;
        
        public _IVBPlaybackSettingsEvents_StopAfterCurrentChangedEventHandler m_StopAfterCurrentChangedDelegate;
        
        public _IVBPlaybackSettingsEvents_ActivePlaybackOrderChangedEventHandler m_ActivePlaybackOrderChangedDelegate;
        
        /// <summary>
        /// Advise cookie for this sink, read back by the settings provider's remove_ methods when
        /// calling Unadvise.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The volume is forwarded as received; this sink enforces no range on it.
        /// </summary>
        public void VolumeChanged(double volume) {
            if ((this.m_VolumeChangedDelegate != null)) {
                this.m_VolumeChangedDelegate(volume);
            }
        }
        
        /// <summary>
        /// The order name is passed on as a string without parsing or validation.
        /// </summary>
        public void PlaybackOrderChanged(string order) {
            if ((this.m_PlaybackOrderChangedDelegate != null)) {
                this.m_PlaybackOrderChangedDelegate(order);
            }
        }
        
        /// <summary>
        /// Forwards the flag only on a helper created for this event; other helpers ignore the
        /// call.
        /// </summary>
        public void PlaybackFollowsCursorChanged(bool value) {
            if ((this.m_PlaybackFollowsCursorChangedDelegate != null)) {
                this.m_PlaybackFollowsCursorChangedDelegate(value);
            }
        }
        
        /// <summary>
        /// Separate from PlaybackFollowsCursorChanged, with its own delegate field, so subscribing
        /// to one never delivers the other.
        /// </summary>
        public void CursorFollowsPlaybackChanged(bool value) {
            if ((this.m_CursorFollowsPlaybackChangedDelegate != null)) {
                this.m_CursorFollowsPlaybackChangedDelegate(value);
            }
        }
        
        /// <summary>
        /// Same null-guarded forwarding as the other settings events.
        /// </summary>
        public void StopAfterCurrentChanged(bool value) {
            if ((this.m_StopAfterCurrentChangedDelegate != null)) {
                this.m_StopAfterCurrentChangedDelegate(value);
            }
        }
        
        /// <summary>
        /// Distinct from PlaybackOrderChanged: each has its own field, so a handler added for one
        /// is never called for the other even though both carry a string.
        /// </summary>
        public void ActivePlaybackOrderChanged(string order) {
            if ((this.m_ActivePlaybackOrderChangedDelegate != null)) {
                this.m_ActivePlaybackOrderChangedDelegate(order);
            }
        }
        
        /// <summary>
        /// Internal like the playback sink's constructor. The cookie and a single delegate are set
        /// by the settings provider right after Advise.
        /// </summary>
        internal _IVBPlaybackSettingsEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_VolumeChangedDelegate = null;
            this.m_PlaybackOrderChangedDelegate = null;
            this.m_PlaybackFollowsCursorChangedDelegate = null;
            this.m_CursorFollowsPlaybackChangedDelegate = null;
            this.m_StopAfterCurrentChangedDelegate = null;
            this.m_ActivePlaybackOrderChangedDelegate = null;
        }
    }
    
    internal sealed partial class _IVBPlaybackEvents_EventProvider : _IVBPlaybackEvents_Event, System.IDisposable {
        
        /// <summary>
        /// COM object given to the constructor. Init asks it for the connection point each time the
        /// provider goes from having no subscribers to having one.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Every live sink helper across all six playback events, in subscription order. It is null
        /// before the first add and again after the last removal, and its count decides when the
        /// connection point is released.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the playback event interface. Null means no subscription is active,
        /// and the next add_ must run Init before it can Advise.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the playback event interface, by its GUID. It runs on
        /// the first add and again after the last remove has released the previous connection
        /// point.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // The GUID is read from the interop interface's metadata, so the lookup asks for
            // exactly the IID that interface declares.
            System.Guid eventsGuid = typeof(_IVBPlaybackEvents).GUID;
            // Through the ComTypes interface, a failing HRESULT surfaces as an exception before
            // m_ConnectionPoint is assigned. The field then stays null and the next add_ calls
            // Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            // A fresh list replaces any earlier one. Init only runs while the connection point is
            // null, and the last removal nulls both fields together.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each call advises a new sink, so adding the same handler twice yields two sinks, two
        /// calls per event and a need for two removes. A null handler still advises a sink, but
        /// that sink never forwards and no remove_ matches it, because matching requires a non-null
        /// delegate.
        /// </summary>
        public void add_Started(_IVBPlaybackEvents_StartedEventHandler handler) {
            // Locking the provider serializes all add and remove calls on it, keeping the list,
            // the connection point and the Init check consistent. The sink callbacks do not take
            // this lock.
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackEvents_SinkHelper sinkHelper = new _IVBPlaybackEvents_SinkHelper();
                int cookie = 0;
                // Advise runs before the helper is listed, so if it throws, the helper is never
                // tracked. On a first add, the connection point found by Init is kept for the next
                // attempt.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is stored before the helper joins the list, so any helper a remove_
                // later finds already carries the cookie Unadvise needs.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_StartedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removes only the first helper whose Started delegate equals the handler. Delegate
        /// equality compares target and method, so a separately built delegate over the same method
        /// and object still matches. An unknown handler, or a call with nothing subscribed, does
        /// nothing.
        /// </summary>
        public void remove_Started(_IVBPlaybackEvents_StartedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    // The count is taken before any removal and covers helpers of every playback
                    // event, not just Started ones.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        // Scans indices from zero to one less than helperCount. With three helpers
                        // and no match, i takes 0, 1 and 2, and the check at the bottom exits
                        // after 2.
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackEvents_SinkHelper sinkHelper = ((_IVBPlaybackEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_StartedDelegate != null) 
                                        && sinkHelper.m_StartedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // helperCount was read before RemoveAt, so a value of one means
                                // the list is now empty. Example: with a Started and a Stopped
                                // handler there are two helpers; removing Started sees 2 and keeps
                                // the connection point, then removing Stopped sees 1 and releases
                                // it.
                                if ((helperCount <= 1)) {
                                    // Releasing the wrapper and nulling both fields returns the
                                    // provider to its initial state, so the next add_ of any kind
                                    // calls Init again.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stops at the first match, so duplicate subscriptions of the same
                                // handler stay in place until removed one by one.
                                break;
                            }
                            // Exits once the last index present at the start has been checked
                            // without a match.
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same sequence as add_Started, with the handler stored in the Stopped field. The new
        /// helper joins the shared list and keeps the connection point alive even after every
        /// Started handler is removed.
        /// </summary>
        public void add_Stopped(_IVBPlaybackEvents_StoppedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackEvents_SinkHelper sinkHelper = new _IVBPlaybackEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_StoppedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Matches only on the Stopped field. A helper created for another event is skipped because
        /// its Stopped field is null, whatever handler it holds.
        /// </summary>
        public void remove_Stopped(_IVBPlaybackEvents_StoppedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackEvents_SinkHelper sinkHelper = ((_IVBPlaybackEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_StoppedDelegate != null) 
                                        && sinkHelper.m_StoppedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Release happens only when the removed helper was the last one of
                                // any kind, not just the last Stopped helper.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds a Paused subscription through the same lock, lazy Init, Advise, cookie and list
        /// steps as the other add_ methods.
        /// </summary>
        public void add_Paused(_IVBPlaybackEvents_PausedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackEvents_SinkHelper sinkHelper = new _IVBPlaybackEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PausedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Same first-match removal as remove_Started, keyed on the Paused field. When several
        /// helpers hold equal Paused delegates, the one subscribed earliest is removed.
        /// </summary>
        public void remove_Paused(_IVBPlaybackEvents_PausedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackEvents_SinkHelper sinkHelper = ((_IVBPlaybackEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_PausedDelegate != null) 
                                        && sinkHelper.m_PausedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: a single Paused handler gives helperCount 1, so this
                                // removal also releases the connection point and clears the list.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Each TrackChanged handler gets its own sink and cookie. With two handlers, the source
        /// calls two sinks, and each forwards to its own handler.
        /// </summary>
        public void add_TrackChanged(_IVBPlaybackEvents_TrackChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackEvents_SinkHelper sinkHelper = new _IVBPlaybackEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_TrackChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removal keyed on the TrackChanged field. After a full release the list is null, so a
        /// later remove_ of any kind returns at the null check.
        /// </summary>
        public void remove_TrackChanged(_IVBPlaybackEvents_TrackChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackEvents_SinkHelper sinkHelper = ((_IVBPlaybackEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_TrackChangedDelegate != null) 
                                        && sinkHelper.m_TrackChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Only the emptying removal releases the connection point; earlier
                                // removals leave it advised for the helpers that remain.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Stores an argument-less handler; the helper forwards nothing else, because its other
        /// delegate fields stay null.
        /// </summary>
        public void add_InfoChanged(_IVBPlaybackEvents_InfoChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackEvents_SinkHelper sinkHelper = new _IVBPlaybackEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_InfoChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removal keyed on the InfoChanged field. Its loop, release rule and single-match
        /// behaviour are the same as for the other playback events.
        /// </summary>
        public void remove_InfoChanged(_IVBPlaybackEvents_InfoChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackEvents_SinkHelper sinkHelper = ((_IVBPlaybackEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_InfoChangedDelegate != null) 
                                        && sinkHelper.m_InfoChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds a PositionChanged subscription. Every new helper receives all playback events from
        /// the source, not only position updates, and drops the kinds it has no delegate for.
        /// </summary>
        public void add_PositionChanged(_IVBPlaybackEvents_PositionChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackEvents_SinkHelper sinkHelper = new _IVBPlaybackEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PositionChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removal keyed on the PositionChanged field. Equal delegates under other event fields are
        /// never compared, because each helper's other fields are null.
        /// </summary>
        public void remove_PositionChanged(_IVBPlaybackEvents_PositionChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackEvents_SinkHelper sinkHelper = ((_IVBPlaybackEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_PositionChangedDelegate != null) 
                                        && sinkHelper.m_PositionChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // With two PositionChanged helpers, the first removal sees a count
                                // of 2 and keeps the connection point; the second sees 1 and
                                // releases it.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The cast fails with an exception if the object does not support connection points.
        /// Nothing is looked up here; the first add_ call does that through Init.
        /// </summary>
        public _IVBPlaybackEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Invokes Finalize through reflection. MethodInfo.Invoke dispatches virtually, so the
        /// instance's most derived Finalize runs, and SuppressFinalize then keeps the garbage
        /// collector from running it a second time.
        /// </summary>
        public void Dispose() {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
    
    internal sealed partial class _IVBPlaybackSettingsEvents_EventProvider : _IVBPlaybackSettingsEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Container for the settings events, kept so Init can look up the connection point again
        /// after a full release.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Live helpers for all six settings events in subscription order. It is null when nothing
        /// is subscribed, and its count alone decides when to release.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Settings connection point. It is null until the first add_ and again after the last
        /// helper is removed.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Same lazy lookup as the playback provider, for the settings event interface.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // Uses the settings interface's own GUID, so this provider and the playback provider
            // obtain different connection points from their containers.
            System.Guid eventsGuid = typeof(_IVBPlaybackSettingsEvents).GUID;
            // A failed lookup throws before the field is set, leaving the provider unsubscribed
            // and ready to retry on the next add_.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes one volume handler: lazy Init when no connection point exists, Advise of a
        /// new sink, then its cookie and delegate, then list insertion, all under the provider
        /// lock.
        /// </summary>
        public void add_VolumeChanged(_IVBPlaybackSettingsEvents_VolumeChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = new _IVBPlaybackSettingsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_VolumeChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the first helper whose VolumeChanged delegate equals the handler. A handler that
        /// was never added leaves the list and connection point untouched.
        /// </summary>
        public void remove_VolumeChanged(_IVBPlaybackSettingsEvents_VolumeChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    // Counts helpers of all settings events, so a removal here releases the
                    // connection point only if no other settings subscription remains.
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = ((_IVBPlaybackSettingsEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_VolumeChangedDelegate != null) 
                                        && sinkHelper.m_VolumeChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: a VolumeChanged and a PlaybackOrderChanged handler give
                                // two helpers; removing the volume handler sees 2 and keeps the
                                // connection point.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same add sequence for the playback-order event. Adding the same handler twice advises
        /// two sinks and delivers each change twice.
        /// </summary>
        public void add_PlaybackOrderChanged(_IVBPlaybackSettingsEvents_PlaybackOrderChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = new _IVBPlaybackSettingsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PlaybackOrderChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removal keyed on the PlaybackOrderChanged field; only one matching helper is removed per
        /// call.
        /// </summary>
        public void remove_PlaybackOrderChanged(_IVBPlaybackSettingsEvents_PlaybackOrderChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = ((_IVBPlaybackSettingsEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_PlaybackOrderChangedDelegate != null) 
                                        && sinkHelper.m_PlaybackOrderChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Continuing the earlier example, removing the remaining order
                                // handler sees a count of one and releases the connection point,
                                // nulling both fields.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds a PlaybackFollowsCursorChanged subscription with its own sink and cookie.
        /// </summary>
        public void add_PlaybackFollowsCursorChanged(_IVBPlaybackSettingsEvents_PlaybackFollowsCursorChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = new _IVBPlaybackSettingsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_PlaybackFollowsCursorChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removal keyed on this event's field. The scan stops at the first match or after the last
        /// index counted at entry.
        /// </summary>
        public void remove_PlaybackFollowsCursorChanged(_IVBPlaybackSettingsEvents_PlaybackFollowsCursorChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = ((_IVBPlaybackSettingsEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_PlaybackFollowsCursorChangedDelegate != null) 
                                        && sinkHelper.m_PlaybackFollowsCursorChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The count was read before RemoveAt, so one here means the
                                // removed helper was the only one left.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds a CursorFollowsPlaybackChanged subscription. The sink is listed only after Advise
        /// has succeeded and its cookie is stored.
        /// </summary>
        public void add_CursorFollowsPlaybackChanged(_IVBPlaybackSettingsEvents_CursorFollowsPlaybackChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = new _IVBPlaybackSettingsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_CursorFollowsPlaybackChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removal keyed on the CursorFollowsPlaybackChanged field, with the same release-on-empty
        /// rule as the other settings events.
        /// </summary>
        public void remove_CursorFollowsPlaybackChanged(_IVBPlaybackSettingsEvents_CursorFollowsPlaybackChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = ((_IVBPlaybackSettingsEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_CursorFollowsPlaybackChangedDelegate != null) 
                                        && sinkHelper.m_CursorFollowsPlaybackChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds a StopAfterCurrentChanged subscription under the provider lock, running Init first
        /// if no connection point is held.
        /// </summary>
        public void add_StopAfterCurrentChanged(_IVBPlaybackSettingsEvents_StopAfterCurrentChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = new _IVBPlaybackSettingsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_StopAfterCurrentChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removes the earliest matching StopAfterCurrentChanged helper, unadvising it by the
        /// cookie stored when it was added.
        /// </summary>
        public void remove_StopAfterCurrentChanged(_IVBPlaybackSettingsEvents_StopAfterCurrentChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = ((_IVBPlaybackSettingsEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_StopAfterCurrentChangedDelegate != null) 
                                        && sinkHelper.m_StopAfterCurrentChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Releasing the connection point here forces a fresh
                                // FindConnectionPoint on the next add_ of any settings event.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds an ActivePlaybackOrderChanged subscription; its helper ignores PlaybackOrderChanged
        /// calls because that field stays null.
        /// </summary>
        public void add_ActivePlaybackOrderChanged(_IVBPlaybackSettingsEvents_ActivePlaybackOrderChangedEventHandler handler) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = new _IVBPlaybackSettingsEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ActivePlaybackOrderChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Removal keyed on the ActivePlaybackOrderChanged field. A handler added only for
        /// PlaybackOrderChanged is not found here.
        /// </summary>
        public void remove_ActivePlaybackOrderChanged(_IVBPlaybackSettingsEvents_ActivePlaybackOrderChangedEventHandler handler) {
            lock (this) {
                if ((this.m_aEventSinkHelpers != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < helperCount)) {
                        for (; true; i = (i + 1)) {
                            _IVBPlaybackSettingsEvents_SinkHelper sinkHelper = ((_IVBPlaybackSettingsEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_ActivePlaybackOrderChangedDelegate != null) 
                                        && sinkHelper.m_ActivePlaybackOrderChangedDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The last settings helper's removal releases the wrapper and
                                // resets both fields, matching the provider's state before any
                                // add_.
                                if ((helperCount <= 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            if ((helperCount <= (i + 1))) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// As in the playback provider, the cast fails with an exception for an object that is not
        /// a connection-point container, and the lookup is deferred to Init.
        /// </summary>
        public _IVBPlaybackSettingsEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs the instance's finalizer through a virtually dispatched reflection call, then
        /// suppresses finalization so the garbage collector does not run it again.
        /// </summary>
        public void Dispose() {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
