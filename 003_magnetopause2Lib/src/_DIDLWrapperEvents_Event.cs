/*
 * Gives .NET code typed access to a COM control. Imagnetopause2 lists the control's methods by
 * DispId, magnetopause2 joins them with the control's events, and _DIDLWrapperEvents_Event exposes
 * those events as .NET events. _DIDLWrapperEvents_EventProvider turns each added handler into its
 * own sink helper advised on the control's single connection point for _DIDLWrapperEvents. It
 * finds that connection point on the first add and releases it when the last handler is removed,
 * or in Dispose or the finalizer. All event bookkeeping in the provider runs under a lock on the
 * provider, so adds, removes and cleanup never interleave.
 */
namespace magnetopause2Lib
{

    /// <summary>
    /// Default interface of the magnetopause2 control. Its interface ID is not in the project (only
    /// the class ID is), so it is declared dispatch-only under the ID of IDispatch: every call goes
    /// through the control's IDispatch by the DispIds below, which are the control's own.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("00020400-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface Imagnetopause2
    {
        /// <summary>
        /// Name is marshalled as a BSTR. Like every method here it has no managed body, so the call
        /// becomes an IDispatch invoke on the control, and a failing call surfaces as an exception
        /// rather than a return code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743809)]
        void SetProcessName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Takes no arguments. The BSTR the control returns comes back as a .NET string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743810)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetProcessName();

        /// <summary>
        /// This getter also takes no arguments and returns a BSTR as a string. Its DispId follows
        /// GetProcessName's by one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743811)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetIDLObjectVariableName();

        /// <summary>
        /// This is the same getter shape as the two above, under the next DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743812)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetIDLObjectClassName();

        /// <summary>
        /// bstrVar goes as a BSTR and Value as a VARIANT (UnmanagedType.Struct). The interop
        /// marshaller picks the VARIANT type from the .NET value: for example an int becomes a
        /// 4-byte integer VARIANT, and a double[] becomes a SAFEARRAY of doubles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743813)]
        void SetIDLVariable([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// The returned VARIANT is converted back to a .NET object, so callers must test or cast
        /// its type. A SAFEARRAY result arrives as a .NET array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743814)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetIDLVariable([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar);

        /// <summary>
        /// The command text is sent as one BSTR argument, and the method returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743815)]
        void ExecuteString([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCmd);

        /// <summary>
        /// Takes no arguments and returns a BSTR as a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743816)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastError();

        /// <summary>
        /// Takes and returns nothing, so its DispId alone identifies it to the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743817)]
        void Abort();

        /// <summary>
        /// argc is an int passed by value. argval and argpal are each marshalled as one VARIANT, so
        /// a .NET array given for either travels as a SAFEARRAY inside that VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743818)]
        void CreateObject([System.Runtime.InteropServices.In] int argc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal);

        /// <summary>
        /// The first three arguments match CreateObject in the same positions, with the int flags
        /// appended fourth. It has its own DispId, so it is a separate call on the control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743819)]
        void CreateObjectEx([System.Runtime.InteropServices.In] int argc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal, [System.Runtime.InteropServices.In] int flags);

        /// <summary>
        /// Takes and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743820)]
        void DestroyObject();

        /// <summary>
        /// For dispatch only the DispId matters, not the member name. The single float is
        /// marshalled as a 4-byte real, so a double must be narrowed by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743821)]
        void CHAGEOPACITY([System.Runtime.InteropServices.In] float FOPACITY);

        /// <summary>
        /// The single float argument is marshalled as a 4-byte real.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743822)]
        void CHANGELIGHTINTENSITY([System.Runtime.InteropServices.In] float FLIGHTINTENSITY);

        /// <summary>
        /// Dispatch arguments are positional, so FMIN is sent first and FMAX second. Swapping the
        /// declared order would swap the values the control receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743823)]
        void CHANGEMINMAX([System.Runtime.InteropServices.In] float FMIN, [System.Runtime.InteropServices.In] float FMAX);

        /// <summary>
        /// Takes and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743824)]
        void CLEANUPCLIPPLANES();

        /// <summary>
        /// There are eighteen positional arguments: the six shorts IYEAR to ISECOND, then four
        /// groups of a short, a float and a short, for X, Y, Z and FAI. Shorts are 2-byte integers,
        /// so each must lie in -32768 to 32767. Reordering the declaration would change which value
        /// the control reads at each position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743825)]
        void CLIPPING([System.Runtime.InteropServices.In] short IYEAR, [System.Runtime.InteropServices.In] short IMONTH, [System.Runtime.InteropServices.In] short IDAY, [System.Runtime.InteropServices.In] short IHOUR, [System.Runtime.InteropServices.In] short IMINUTE, [System.Runtime.InteropServices.In] short ISECOND, [System.Runtime.InteropServices.In] short IXISCLIP, [System.Runtime.InteropServices.In] float FCLIPX, [System.Runtime.InteropServices.In] short GSMXDIRECT, [System.Runtime.InteropServices.In] short IYISCLIP, [System.Runtime.InteropServices.In] float FCLIPY, [System.Runtime.InteropServices.In] short GSMYDIRECT, [System.Runtime.InteropServices.In] short IZISCLIP, [System.Runtime.InteropServices.In] float FCLIPZ, [System.Runtime.InteropServices.In] short GSMZDIRECT, [System.Runtime.InteropServices.In] short IFAIISCLIP, [System.Runtime.InteropServices.In] float FCLIPFAI, [System.Runtime.InteropServices.In] short GSMFAIDIRECT);

        /// <summary>
        /// OUTFILE is sent as one BSTR, and the method returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743826)]
        void CLOSEPICTURE([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OUTFILE);

        /// <summary>
        /// There are seventeen positional arguments: the six shorts IYEAR to ISECOND, then eleven
        /// floats from FDENSITY through FLIGHTINTENSITY. Each float is narrowed to a 4-byte real,
        /// and each short must fit in -32768 to 32767.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743827)]
        void CREATEAGAINMAGNETOPAUSESURFACE([System.Runtime.InteropServices.In] short IYEAR, [System.Runtime.InteropServices.In] short IMONTH, [System.Runtime.InteropServices.In] short IDAY, [System.Runtime.InteropServices.In] short IHOUR, [System.Runtime.InteropServices.In] short IMINUTE, [System.Runtime.InteropServices.In] short ISECOND, [System.Runtime.InteropServices.In] float FDENSITY, [System.Runtime.InteropServices.In] float FHA_H, [System.Runtime.InteropServices.In] float FVX_GSM, [System.Runtime.InteropServices.In] float FVY_GSM, [System.Runtime.InteropServices.In] float FVZ_GSM, [System.Runtime.InteropServices.In] float FBX_GSM, [System.Runtime.InteropServices.In] float FBY_GSM, [System.Runtime.InteropServices.In] float FBZ_GSM, [System.Runtime.InteropServices.In] float FMIN, [System.Runtime.InteropServices.In] float FMAX, [System.Runtime.InteropServices.In] float FLIGHTINTENSITY);

        /// <summary>
        /// The first fourteen arguments are the same as CREATEAGAINMAGNETOPAUSESURFACE in the same
        /// order, without FMIN, FMAX and FLIGHTINTENSITY. Each method is reached by its own DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743828)]
        void CREATEMAGNETOPAUSESURFACE([System.Runtime.InteropServices.In] short IYEAR, [System.Runtime.InteropServices.In] short IMONTH, [System.Runtime.InteropServices.In] short IDAY, [System.Runtime.InteropServices.In] short IHOUR, [System.Runtime.InteropServices.In] short IMINUTE, [System.Runtime.InteropServices.In] short ISECOND, [System.Runtime.InteropServices.In] float FDENSITY, [System.Runtime.InteropServices.In] float FHA_H, [System.Runtime.InteropServices.In] float FVX_GSM, [System.Runtime.InteropServices.In] float FVY_GSM, [System.Runtime.InteropServices.In] float FVZ_GSM, [System.Runtime.InteropServices.In] float FBX_GSM, [System.Runtime.InteropServices.In] float FBY_GSM, [System.Runtime.InteropServices.In] float FBZ_GSM);

        /// <summary>
        /// This has the same single-BSTR shape as CLOSEPICTURE but a separate DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743829)]
        void SAVEMULTIPLEPICTURE([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OUTFILE);

        /// <summary>
        /// Takes and returns nothing. Its DispId is one below SHOWGSMCOORDINATE, and the two are
        /// distinct calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743830)]
        void SHOWGEOCOORDINATE();

        /// <summary>
        /// Takes and returns nothing, under the next DispId after SHOWGEOCOORDINATE.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743831)]
        void SHOWGSMCOORDINATE();

        /// <summary>
        /// DZOOMVAL is a 4-byte float. This method has the last DispId in the list, since the
        /// DispIds run one apart in declaration order from SetProcessName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743832)]
        void ZOOMINOUT([System.Runtime.InteropServices.In] float DZOOMVAL);
    }

    /// <summary>
    /// Coclass interface: the default interface Imagnetopause2 with the control's events.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("00020400-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.CoClass(typeof(magnetopause2Class))]
    public interface magnetopause2 : Imagnetopause2, _DIDLWrapperEvents_Event
    {
    }

    /// <summary>
    /// Event interface of _DIDLWrapperEvents: subscribing to one of these events on the control
    /// goes through _DIDLWrapperEvents_EventProvider, which advises a sink on the control's
    /// connection point.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(_DIDLWrapperEvents), typeof(_DIDLWrapperEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface _DIDLWrapperEvents_Event
    {
        /// <summary>
        /// There is one event per _DIDLWrapperEvents method, twelve in all, each typed with the
        /// delegate for the same event.
        /// </summary>
        event _DIDLWrapperEvents_OnMouseDownEventHandler OnMouseDown;
        event _DIDLWrapperEvents_OnMouseUpEventHandler OnMouseUp;
        event _DIDLWrapperEvents_OnMouseMoveEventHandler OnMouseMove;
        event _DIDLWrapperEvents_OnMouseDoubleClickEventHandler OnMouseDoubleClick;
        event _DIDLWrapperEvents_OnMouseEnterEventHandler OnMouseEnter;
        event _DIDLWrapperEvents_OnMouseExitEventHandler OnMouseExit;
        event _DIDLWrapperEvents_OnKeyDownEventHandler OnKeyDown;
        event _DIDLWrapperEvents_OnKeyUpEventHandler OnKeyUp;
        event _DIDLWrapperEvents_OnSizeEventHandler OnSize;
        event _DIDLWrapperEvents_OnIDLNotifyEventHandler OnIDLNotify;
        event _DIDLWrapperEvents_OnIDLOutputEventHandler OnIDLOutput;
        /// <summary>
        /// The wheel event is declared last, in the same position as DispId 12 in the source
        /// interface.
        /// </summary>
        event _DIDLWrapperEvents_OnMouseWheelEventHandler OnMouseWheel;
    }

    public partial class magnetopause2Class
    {
        /// <summary>
        /// These extern events marked InternalCall have no add or remove body in C#; the runtime
        /// supplies both. Handlers added on the class instance are therefore not stored in any
        /// field here.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnMouseDownEventHandler OnMouseDown;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnMouseUpEventHandler OnMouseUp;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnMouseMoveEventHandler OnMouseMove;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnMouseDoubleClickEventHandler OnMouseDoubleClick;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnMouseEnterEventHandler OnMouseEnter;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnMouseExitEventHandler OnMouseExit;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnKeyDownEventHandler OnKeyDown;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnKeyUpEventHandler OnKeyUp;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnSizeEventHandler OnSize;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnIDLNotifyEventHandler OnIDLNotify;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnIDLOutputEventHandler OnIDLOutput;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _DIDLWrapperEvents_OnMouseWheelEventHandler OnMouseWheel;
    }

    /// <summary>
    /// Forwards subscriptions for each event to the control through one shared connection point,
    /// one advised sink helper per subscribed handler. The connection point is opened on the first
    /// add and released when the last sink is removed, on Dispose or on finalization.
    /// </summary>
    internal sealed class _DIDLWrapperEvents_EventProvider : _DIDLWrapperEvents_Event, System.IDisposable
    {
        /// <summary>
        /// The cast is a QueryInterface on the COM object, so the constructor throws if the object
        /// has no IConnectionPointContainer.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one helper per added handler. It is set in Init together with m_ConnectionPoint
        /// and cleared together with it, so it is null exactly when no connection point is held.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Found on the first add and released when the last helper is removed or in Cleanup.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Only stores the container; the control is not asked for a connection point until a
        /// handler is added.
        /// </summary>
        public _DIDLWrapperEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // FindConnectionPoint takes the GUID by ref, and Type.GUID is a property, so the GUID
            // is copied into a local first.
            System.Guid tmp = typeof(_DIDLWrapperEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            this.m_ConnectionPoint = pCP;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Every add makes a new helper with its own Advise cookie. Example: two OnMouseDown
        /// handlers give two helpers and two cookies, each helper carrying one delegate. Adding the
        /// same handler twice also gives two helpers, and it takes two removes to drop both.
        /// </summary>
        private void Add(System.Action<_DIDLWrapperEvents_SinkHelper> setDelegate)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _DIDLWrapperEvents_SinkHelper helper = new _DIDLWrapperEvents_SinkHelper();
                int cookie = 0;
                // The cookie is stored on the helper so that Remove and Cleanup can Unadvise it.
                // The helper is listed only after Advise returns, so a failed Advise records
                // nothing.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                setDelegate(helper);
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first helper whose field for this event equals the handler, with delegate
        /// equality comparing target and method. Helpers for other events read null here and are
        /// skipped. A handler never added, or a call after Cleanup, changes nothing.
        /// </summary>
        private void Remove(System.Func<_DIDLWrapperEvents_SinkHelper, System.Delegate> getDelegate, System.Delegate handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers == null)
                {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++)
                {
                    _DIDLWrapperEvents_SinkHelper helper = (_DIDLWrapperEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                    System.Delegate d = getDelegate(helper);
                    if (d != null && d.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // count was taken before RemoveAt, so 1 means the list is now empty.
                        // Example: with 3 helpers nothing is released; with 1, the connection
                        // point is released and both fields are cleared, so the next add runs Init
                        // again.
                        if (count <= 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each add passes a setter that writes the handler into this event's field on a new
        /// helper, and each remove passes a getter that reads the same field. Every event below
        /// follows this pattern with its own field.
        /// </summary>
        public event _DIDLWrapperEvents_OnMouseDownEventHandler OnMouseDown
        {
            add { this.Add(h => h.m_OnMouseDownDelegate = value); }
            remove { this.Remove(h => h.m_OnMouseDownDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnMouseUpEventHandler OnMouseUp
        {
            add { this.Add(h => h.m_OnMouseUpDelegate = value); }
            remove { this.Remove(h => h.m_OnMouseUpDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnMouseMoveEventHandler OnMouseMove
        {
            add { this.Add(h => h.m_OnMouseMoveDelegate = value); }
            remove { this.Remove(h => h.m_OnMouseMoveDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnMouseDoubleClickEventHandler OnMouseDoubleClick
        {
            add { this.Add(h => h.m_OnMouseDoubleClickDelegate = value); }
            remove { this.Remove(h => h.m_OnMouseDoubleClickDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnMouseEnterEventHandler OnMouseEnter
        {
            add { this.Add(h => h.m_OnMouseEnterDelegate = value); }
            remove { this.Remove(h => h.m_OnMouseEnterDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnMouseExitEventHandler OnMouseExit
        {
            add { this.Add(h => h.m_OnMouseExitDelegate = value); }
            remove { this.Remove(h => h.m_OnMouseExitDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnKeyDownEventHandler OnKeyDown
        {
            add { this.Add(h => h.m_OnKeyDownDelegate = value); }
            remove { this.Remove(h => h.m_OnKeyDownDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnKeyUpEventHandler OnKeyUp
        {
            add { this.Add(h => h.m_OnKeyUpDelegate = value); }
            remove { this.Remove(h => h.m_OnKeyUpDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnSizeEventHandler OnSize
        {
            add { this.Add(h => h.m_OnSizeDelegate = value); }
            remove { this.Remove(h => h.m_OnSizeDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnIDLNotifyEventHandler OnIDLNotify
        {
            add { this.Add(h => h.m_OnIDLNotifyDelegate = value); }
            remove { this.Remove(h => h.m_OnIDLNotifyDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnIDLOutputEventHandler OnIDLOutput
        {
            add { this.Add(h => h.m_OnIDLOutputDelegate = value); }
            remove { this.Remove(h => h.m_OnIDLOutputDelegate, value); }
        }

        public event _DIDLWrapperEvents_OnMouseWheelEventHandler OnMouseWheel
        {
            add { this.Add(h => h.m_OnMouseWheelDelegate = value); }
            remove { this.Remove(h => h.m_OnMouseWheelDelegate, value); }
        }

        /// <summary>
        /// Runs only when Dispose was not called, since Dispose suppresses finalization. Cleanup
        /// then unadvises whatever is still advised.
        /// </summary>
        ~_DIDLWrapperEvents_EventProvider()
        {
            this.Cleanup();
        }

        /// <summary>
        /// A second Dispose is harmless: Cleanup finds the connection point already null and
        /// returns.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            System.GC.SuppressFinalize(this);
        }

        private void Cleanup()
        {
            lock (this)
            {
                // Any exception is swallowed, so neither Dispose nor the finalizer throws from
                // here.
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        return;
                    }
                    // The list is not null here, because it is only cleared together with
                    // m_ConnectionPoint, which was just checked.
                    foreach (_DIDLWrapperEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
