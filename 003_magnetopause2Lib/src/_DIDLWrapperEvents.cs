/*
 * Declares the .NET side of the events a COM control raises: one delegate type per event, and the
 * dispatch-only source interface _DIDLWrapperEvents that lists those events with their DispIds.
 * Each delegate has the same parameters as the interface method for the same event. The event
 * interface and the event provider use these delegates as their event types. Mouse, key and size
 * events pass ForwardToIdl by reference, so a handler can write back a value that the control
 * receives after the call. The enter, exit and string events return nothing.
 */
namespace magnetopause2Lib {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Button, KeyState and the x, y position arrive as plain ints. ForwardToIdl is marked In and
    /// Out and passed by ref, so the value the handler leaves in it is copied back to the control.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseDownEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// This has the same parameters as the mouse-down handler. Only the DispId of the matching
    /// method tells the two events apart.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseUpEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// This also has the mouse-down parameters, and ForwardToIdl is copied back to the control in
    /// the same way.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseMoveEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseDoubleClickEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// Unlike the other mouse handlers this one has no Button: KeyState comes first and WheelDelta
    /// second. A handler written for the mouse-down shape cannot be used here.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseWheelEventHandler(int KeyState, int WheelDelta, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// Enter and exit carry no arguments, so the handler has nothing to read and nothing to hand
    /// back to the control.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseEnterEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseExitEventHandler();
    
    /// <summary>
    /// Key handlers receive KeyCode and KeyState as ints and share the same in/out ForwardToIdl
    /// argument as the mouse handlers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnKeyDownEventHandler(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnKeyUpEventHandler(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// The new width and height arrive as ints, and ForwardToIdl is copied back to the control as
    /// in the mouse handlers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnSizeEventHandler(int width, int height, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// Both strings are marshalled from BSTRs into .NET strings, and the handler returns nothing to
    /// the control.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnIDLNotifyEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String2);
    
    /// <summary>
    /// The single output string arrives as a BSTR converted to a .NET string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnIDLOutputEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Output);

    /// <summary>
    /// This is the outgoing event interface named in the class's ComSourceInterfaces; it is
    /// dispatch-only, so events are matched by DispId, not by position. It is the IDL Export Bridge
    /// wrapper's event interface, declared as Atmosphere_SliceR_RevisedLib declares it (same ID and
    /// DispIds); magnetopause2's own type library is not in the project.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [System.Runtime.InteropServices.GuidAttribute("BB308B8B-8DB5-428D-877D-635CDCD49E7B")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _DIDLWrapperEvents {
        
        /// <summary>
        /// There is no managed body: InternalCall on a ComImport interface leaves the runtime to
        /// treat each member as a COM method reached through IDispatch under its DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnMouseDown(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void OnMouseUp(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void OnMouseMove(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void OnMouseDoubleClick(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        /// <summary>
        /// DispIds 5 and 6 take no arguments, matching the parameterless enter and exit delegates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void OnMouseEnter();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void OnMouseExit();
        
        /// <summary>
        /// Key events take DispIds 7 and 8 and keep the KeyCode, KeyState, ForwardToIdl order of
        /// their delegates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void OnKeyDown(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void OnKeyUp(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void OnSize(int width, int height, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        /// <summary>
        /// Both notify strings travel as BSTRs, the same marshalling the matching delegate
        /// declares.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void OnIDLNotify([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String2);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void OnIDLOutput([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Output);

        /// <summary>
        /// The wheel event is last under DispId 12, and its parameter list matches the wheel
        /// delegate rather than the other mouse events. Changing a DispId here would make the
        /// control's call reach a different method or none.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void OnMouseWheel(int KeyState, int WheelDelta, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    }
}
