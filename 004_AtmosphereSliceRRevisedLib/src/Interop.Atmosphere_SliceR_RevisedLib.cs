/*
 * Connects .NET delegates to the COM connection-point events of one source object, with an add and
 * remove method per event kind. The constructor keeps the source as an IConnectionPointContainer,
 * and the first add, under a lock on the provider, calls Init to look up the connection point and
 * start an empty helper list. Each add creates a new sink helper, advises it to get a cookie,
 * stores the cookie and the single delegate it carries, and appends it to the list. Each remove
 * unadvises the first helper whose delegate for that event equals the handler; when that was the
 * last helper of any kind, it releases the connection point and drops the list, so the next add
 * connects afresh. Dispose runs Cleanup and then suppresses finalization.
 */
namespace Atmosphere_SliceR_RevisedLib {
    using Atmosphere_SliceR_RevisedLib;
    
    
    internal sealed partial class _DIDLWrapperEvents_EventProvider : Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event, System.IDisposable {
        
        /// <summary>
        /// The event source, cast once in the constructor. Init asks it for the connection point
        /// every time the provider reconnects. The remove methods never clear it, which is what
        /// lets the provider reconnect after all handlers are gone.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per successful add call, in the order added, across all event
        /// kinds. It is null before the first add and again after the last helper is removed. The
        /// remove methods test for null, and Init creates a new list.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Doubles as the connected flag: each add calls Init while this is null. Only Init sets
        /// it. A remove that takes out the last helper releases its COM reference and sets it back
        /// to null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Connects lazily. It is called only from the add methods, inside their lock, when no
        /// connection point is held. It requests the connection point for one outgoing interface ID
        /// and starts an empty helper list, replacing any earlier list instead of reusing it.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Interface ID of the outgoing event interface whose connection point is requested.
            // The Guid(byte[]) constructor requires exactly 16 bytes and reads them in its own
            // field order.
            System.Guid tmp = new System.Guid(new byte[] {
                        139,
                        139,
                        48,
                        187,
                        181,
                        141,
                        141,
                        66,
                        135,
                        125,
                        99,
                        92,
                        220,
                        212,
                        158,
                        123});
            // This ComTypes method reports a failed lookup by throwing. The exception leaves the
            // calling add method after its finally block releases the lock, and no helper is
            // created.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            // The list is only ever created here, so a fresh list always comes with a fresh
            // connection point after a full teardown.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a mouse-down handler. Every call advises its own sink helper, so adding the
        /// same handler twice leaves two listed helpers with separate cookies, and undoing that
        /// takes two removes.
        /// </summary>
        public void add_OnMouseDown(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDownEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                // This Enter overload sets the flag only once the lock is actually held. The
                // finally block therefore exits only a lock this call took, even if Enter itself
                // throws.
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                // This is the first subscription ever, or the first since every helper was
                // removed, so connect before advising.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                // Advise registers the helper as a sink and returns a cookie naming this one
                // connection. Unadvise needs that cookie later. If Advise throws, the helper never
                // reaches the list.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                // The cookie and the delegate are stored before the helper is listed, so every
                // listed helper has a cookie that remove can pass to Unadvise.
                helper.m_dwCookie = cookie;
                helper.m_OnMouseDownDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes a mouse-down handler by scanning for the first helper whose mouse-down
        /// delegate equals it. Helpers added for other events are skipped. A handler that was never
        /// added, or a call while no list exists, changes nothing.
        /// </summary>
        public void remove_OnMouseDown(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDownEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    // The count is taken before any removal and covers every event kind, not just
                    // mouse-down. The loop stops right after its one RemoveAt, so the shifted
                    // indices are never read.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null test matters because helpers for other events leave this field
                        // null, and calling Equals on it would throw. Delegate equality compares
                        // target and method, so a separately created but equal delegate also
                        // matches.
                        if (((helper.m_OnMouseDownDelegate != null) 
                                    && helper.m_OnMouseDownDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Ends only this helper's connection, using the cookie saved when it
                            // was added.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Other helpers were listed before this removal, so the connection
                            // point stays in use. For example, with a mouse-down and a key-up
                            // helper, count is 2, and removing either one keeps the connection.
                            if ((count > 1)) {
                                break;
                            }
                            // The count was 1, so the list is now empty. Releasing the COM
                            // reference and nulling both fields makes the next add call Init
                            // again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same steps as the mouse-down add, but the handler goes into the helper's mouse-up field.
        /// All add methods share one connection point and one list, so only the first add of any
        /// kind calls Init.
        /// </summary>
        public void add_OnMouseUp(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseUpEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                // Locking on the provider instance serializes this with every other add and remove
                // here, so two callers cannot both see a null connection point and run Init twice.
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMouseUpDelegate = handler;
                // Listing happens only after a successful Advise, so the list and the set of live
                // connections stay in step.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes at most one helper per call: the first listed one whose mouse-up delegate equals
        /// the handler. A handler added twice needs two calls.
        /// </summary>
        public void remove_OnMouseUp(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseUpEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    // Trace with the list [mouse-down A, mouse-up B, mouse-up B] and
                    // remove_OnMouseUp(B). The count is 3. Index 0 is skipped because its mouse-up
                    // field is null. Index 1 matches and is removed and unadvised, and since 3 > 1
                    // the loop stops, leaving [A, B].
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnMouseUpDelegate != null) 
                                    && helper.m_OnMouseUpDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Breaking here keeps the connection for the helpers still listed.
                            // Only the path below tears it down.
                            if ((count > 1)) {
                                break;
                            }
                            // Reached only when the removed helper was the sole entry, so no sink
                            // remains advised on this connection point.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a mouse-move handler. Each helper carries exactly one non-null delegate field, the
        /// one for the event it was added through, which is how each remove tells its own helpers
        /// apart.
        /// </summary>
        public void add_OnMouseMove(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseMoveEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                // Advise runs while the lock is held, so a concurrent remove cannot release the
                // connection point between the Init check and this call.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMouseMoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose mouse-move delegate equals the handler and unadvises it.
        /// If it was the only helper left, the connection point is released as well.
        /// </summary>
        public void remove_OnMouseMove(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseMoveEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                // A null list means nothing of any kind is subscribed and the connection point is
                // null too, so there is nothing to unadvise.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnMouseMoveDelegate != null) 
                                    && helper.m_OnMouseMoveDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            // Full teardown, the same as in the other removes. The next add, for
                            // any event, reconnects through Init.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a double-click handler. The helper is advised first and gets its delegate
        /// afterwards, and the lock is held throughout, so remove cannot see it half set up.
        /// </summary>
        public void add_OnMouseDoubleClick(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDoubleClickEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                // A failed Advise throws before the helper is recorded. The connection point that
                // Init may have just created stays held for later adds.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMouseDoubleClickDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper registered for double-click with an equal delegate. Helpers for
        /// mouse, key, size and the notify and output events are passed over.
        /// </summary>
        public void remove_OnMouseDoubleClick(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDoubleClickEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only this event's field is compared, so the same delegate object added
                        // under two different events is removed separately from each.
                        if (((helper.m_OnMouseDoubleClickDelegate != null) 
                                    && helper.m_OnMouseDoubleClickDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // A count above one means other helpers, possibly for other events,
                            // still depend on this connection point.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a mouse-wheel handler. The same lazy connect, advise, store-cookie and list
        /// sequence runs here as in every add method of this provider.
        /// </summary>
        public void add_OnMouseWheel(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseWheelEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only the wheel field is set, so this helper is matched solely by
                // remove_OnMouseWheel.
                helper.m_OnMouseWheelDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes a mouse-wheel handler. If no listed helper has an equal wheel delegate, the loop
        /// ends without unadvising anything.
        /// </summary>
        public void remove_OnMouseWheel(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseWheelEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnMouseWheelDelegate != null) 
                                    && helper.m_OnMouseWheelDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // With count 2 or more, the helper is gone and unadvised but the
                            // connection stays open.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a mouse-enter handler. Advise's cookie is stored on the helper itself, so no
        /// separate cookie table is kept.
        /// </summary>
        public void add_OnMouseEnter(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseEnterEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Set after Advise and before the helper is listed, still under the lock.
                helper.m_OnMouseEnterDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes a mouse-enter handler. The lock is taken even when the list is null, so checking
        /// and clearing the fields cannot interleave with an add.
        /// </summary>
        public void remove_OnMouseEnter(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseEnterEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnMouseEnterDelegate != null) 
                                    && helper.m_OnMouseEnterDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Compares against the total helper count taken before removal. A
                            // single enter helper alongside others never triggers teardown.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a mouse-exit handler. If Init has to run and fails, no cookie is taken and the list
        /// is not touched.
        /// </summary>
        public void add_OnMouseExit(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseExitEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                // The returned cookie is the only handle for ending this connection, and
                // remove_OnMouseExit reads it back from the helper.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnMouseExitDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes a mouse-exit handler. Matching stops at the first hit, so later duplicates stay
        /// advised.
        /// </summary>
        public void remove_OnMouseExit(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseExitEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnMouseExitDelegate != null) 
                                    && helper.m_OnMouseExitDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            // The list is empty at this point. Both fields are reset so later adds
                            // start from a new connection point and list.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a key-down handler. It takes the same lock as the mouse methods, so key and mouse
        /// subscriptions never change the shared list at the same time.
        /// </summary>
        public void add_OnKeyDown(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyDownEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only the key-down field is filled, so key-down subscriptions never match key-up
                // removal.
                helper.m_OnKeyDownDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes a key-down handler. The helper is taken out of the list before Unadvise, so if
        /// Unadvise throws, the helper is already gone from the list.
        /// </summary>
        public void remove_OnKeyDown(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyDownEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnKeyDownDelegate != null) 
                                    && helper.m_OnKeyDownDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The same cookie that Advise returned for this helper when it was
                            // added.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a key-up handler through its own helper and connection, independent of any key-down
        /// helper for the same delegate.
        /// </summary>
        public void add_OnKeyUp(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyUpEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnKeyUpDelegate = handler;
                // After this, the list count includes the new helper, which the remove methods
                // read as their count.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes a key-up handler. With a null list, for example before any add or after a full
        /// teardown, it returns without doing anything.
        /// </summary>
        public void remove_OnKeyUp(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyUpEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnKeyUpDelegate != null) 
                                    && helper.m_OnKeyUpDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Other helpers remain, so only this one connection is ended.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a size handler. Every add creates its own helper, so several size handlers each
        /// hold a separate advised sink.
        /// </summary>
        public void add_OnSize(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnSizeEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // This helper's size field is the only one later compared by remove_OnSize.
                helper.m_OnSizeDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes a size handler. An index is removed only on a match, and the loop exits
        /// immediately after, so skipped entries are never shifted under it.
        /// </summary>
        public void remove_OnSize(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnSizeEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnSizeDelegate != null) 
                                    && helper.m_OnSizeDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: only one size helper is left alongside nothing else, so
                            // count is 1, this test fails, and the connection point is released
                            // below.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a handler for the IDL notify event. Lazy connection, advise and listing follow the
        /// same order as for the mouse and key events.
        /// </summary>
        public void add_OnIDLNotify(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLNotifyEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Stores the notify delegate. This helper's other delegate fields remain null.
                helper.m_OnIDLNotifyDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose notify delegate equals the handler. Helpers for the
        /// output event are separate and unaffected.
        /// </summary>
        public void remove_OnIDLNotify(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLNotifyEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnIDLNotifyDelegate != null) 
                                    && helper.m_OnIDLNotifyDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Teardown happens only when this was the last helper of any kind, not
                            // merely the last notify helper.
                            if ((count > 1)) {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a handler for the IDL output event. Like every add, it can reconnect after a full
        /// teardown, because Init runs whenever the connection point is null.
        /// </summary>
        public void add_OnIDLOutput(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLOutputEventHandler handler) {
            Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper;
            int cookie;
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper();
                cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Stores the output delegate, the field that remove_OnIDLOutput compares.
                helper.m_OnIDLOutputDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes an output handler and, if it was the final helper, releases the connection point
        /// and the list.
        /// </summary>
        public void remove_OnIDLOutput(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLOutputEventHandler handler) {
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnIDLOutputDelegate != null) 
                                    && helper.m_OnIDLOutputDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            // Releases this provider's reference to the connection point before
                            // the field is cleared, so that reference is not held after the last
                            // unsubscribe.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only stores the source; nothing is connected until the first add. The cast throws
        /// InvalidCastException if container does not implement IConnectionPointContainer, so a
        /// wrong object fails here and not at first subscription.
        /// </summary>
        public _DIDLWrapperEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs Cleanup and then asks the runtime to skip finalization for this object.
        /// </summary>
        public void Dispose() {
            this.Cleanup();
            System.GC.SuppressFinalize(this);
        }
    }
}
