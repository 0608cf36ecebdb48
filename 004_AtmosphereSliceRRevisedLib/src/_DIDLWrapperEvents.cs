/*
 * Declares the outgoing event interface the component calls back on, one managed delegate for each
 * callback, and enums that name integer codes. _DIDLWrapperEvents is dispatch-only, so the COM
 * object reaches each handler by DispId, and the Ids 1 to 12 equal the IDLBML_EventIds values
 * member for member. Callbacks with a ref int ForwardToIdl let a handler change that value and
 * have it passed back to the caller. OnMouseEnter, OnMouseExit, OnIDLNotify and OnIDLOutput return
 * nothing to the caller. The delegates are hidden from COM and serve only managed subscribers.
 */
namespace Atmosphere_SliceR_RevisedLib {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The parameter list matches _DIDLWrapperEvents.OnMouseDown. Button and KeyState are plain
    /// ints rather than the enum types below, so comparing them with those enums needs a cast.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseDownEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseUpEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseMoveEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseDoubleClickEventHandler(int Button, int KeyState, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// Unlike the other mouse delegates, this one starts with KeyState and WheelDelta and has no
    /// Button, so one handler method cannot serve both this event and OnMouseDown.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseWheelEventHandler(int KeyState, int WheelDelta, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// Takes no arguments and no ForwardToIdl, so a handler for this event or OnMouseExit has
    /// nothing to pass back.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseEnterEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnMouseExitEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnKeyDownEventHandler(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnKeyUpEventHandler(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// width and height come first, followed by ForwardToIdl by reference, as in the key and mouse
    /// handlers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnSizeEventHandler(int width, int height, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    
    /// <summary>
    /// Both strings arrive by value as BSTRs, so changes a handler makes to them are not returned.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnIDLNotifyEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String2);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DIDLWrapperEvents_OnIDLOutputEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Output);

    /// <summary>
    /// Events reach managed code through IDispatch::Invoke keyed by DispId, so member order here
    /// does not matter. OnMouseWheel is declared last, yet it is matched by Id 12 wherever it sits.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [System.Runtime.InteropServices.GuidAttribute("BB308B8B-8DB5-428D-877D-635CDCD49E7B")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _DIDLWrapperEvents {
        
        /// <summary>
        /// [In, Out] ref lets the COM caller read back whatever the handler stores in ForwardToIdl.
        /// A handler that leaves it unchanged returns the value it received.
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
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void OnMouseEnter();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void OnMouseExit();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void OnKeyDown(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void OnKeyUp(int KeyCode, int KeyState, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void OnSize(int width, int height, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void OnIDLNotify([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string String2);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void OnIDLOutput([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Output);

        /// <summary>
        /// Id 12 follows OnIDLOutput's 11 and equals IDLBML_EVENTID_ONMOUSEWHEEL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void OnMouseWheel(int KeyState, int WheelDelta, int x, int y, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref int ForwardToIdl);
    }

    /// <summary>
    /// Mouse buttons
    /// </summary>
    public enum IDLBML_MouseButtons
    {
        /// <summary>
        /// Each value is a distinct bit, so a combined state such as 3 tests true with bitwise AND
        /// against both LEFT and RIGHT.
        /// </summary>
        IDLBML_MBUTTON_LEFT = 1,
        IDLBML_MBUTTON_RIGHT = 2,
        IDLBML_MBUTTON_MIDDLE = 4,
    }

    /// <summary>
    /// Key states
    /// </summary>
    public enum IDLBML_KeyStates
    {
        /// <summary>
        /// These are single bits too: SHIFT|ALT is 9, and 9 &amp; CTRL is 0, so Ctrl reads as not
        /// held.
        /// </summary>
        IDLBML_KEYSTATE_SHIFT = 1,
        IDLBML_KEYSTATE_CTRL = 2,
        IDLBML_KEYSTATE_CAPSLOCK = 4,
        IDLBML_KEYSTATE_ALT = 8,
    }

    /// <summary>
    /// IDs of the wrapper events
    /// </summary>
    public enum IDLBML_EventIds
    {
        /// <summary>
        /// Each value equals the DispId of the callback with the same name in _DIDLWrapperEvents;
        /// for example, ONKEYUP is 8, as is OnKeyUp's DispId.
        /// </summary>
        IDLBML_EVENTID_ONMOUSEDOWN = 1,
        IDLBML_EVENTID_ONMOUSEUP = 2,
        IDLBML_EVENTID_ONMOUSEMOVE = 3,
        IDLBML_EVENTID_ONMOUSEDOUBLECLICK = 4,
        IDLBML_EVENTID_ONMOUSEENTER = 5,
        IDLBML_EVENTID_ONMOUSEEXIT = 6,
        IDLBML_EVENTID_ONKEYDOWN = 7,
        IDLBML_EVENTID_ONKEYUP = 8,
        IDLBML_EVENTID_ONSIZE = 9,
        IDLBML_EVENTID_ONIDLNOTIFY = 10,
        IDLBML_EVENTID_ONIDLOUTPUT = 11,        
        IDLBML_EVENTID_ONMOUSEWHEEL = 12
    }

    /// <summary>
    /// Keyboard events
    /// </summary>
    public enum IDLBML_KeyboardEvents
    {
        /// <summary>
        /// These values form a sequence rather than bits, with DEL set apart at 127, so compare
        /// them for equality. Here 3 means CAPSLOCK, yet 3 &amp; 2 would falsely match CONTROL.
        /// </summary>
        IDLBML_KEYBOARD_EVENT_SHIFT = 1,
        IDLBML_KEYBOARD_EVENT_CONTROL = 2,
        IDLBML_KEYBOARD_EVENT_CAPSLOCK = 3,
        IDLBML_KEYBOARD_EVENT_ALT = 4,
        IDLBML_KEYBOARD_EVENT_LEFT = 5,
        IDLBML_KEYBOARD_EVENT_RIGHT = 6,
        IDLBML_KEYBOARD_EVENT_UP = 7,
        IDLBML_KEYBOARD_EVENT_DOWN = 8,
        IDLBML_KEYBOARD_EVENT_PAGE_UP = 9,
        IDLBML_KEYBOARD_EVENT_PAGE_DOWN = 10,
        IDLBML_KEYBOARD_EVENT_HOME = 11,
        IDLBML_KEYBOARD_EVENT_END = 12,
        IDLBML_KEYBOARD_EVENT_DEL = 127
    }

    /// <summary>
    /// License mode
    /// </summary>
    public enum IDLBML_LicenseFlags
    {
        /// <summary>
        /// FULL is 0, so no AND test can detect it. RUNTIME is 4, VM is 8196 and LICENSED_SAV is
        /// 12, and all three contain bit 4, so (value &amp; 4) != 0 cannot tell them apart.
        /// </summary>
        IDLBML_LIC_FULL = 0,
        IDLBML_LIC_RUNTIME = 4,
        IDLBML_LIC_VM = 4 + 8192,
        IDLBML_LIC_LICENSED_SAV = 4 + 8
    }

    /// <summary>
    /// Flags for method parameters
    /// </summary>
    public enum IDLBML_ParameterFlags
    {
        /// <summary>
        /// These are distinct bits that can be ORed: CONST|IN_OUT is 3, and CONVMAJORITY is 0x4000,
        /// that is 16384.
        /// </summary>
        IDLBML_PARMFLAG_CONST = 1,
        IDLBML_PARMFLAG_IN_OUT = 2,
        IDLBML_PARMFLAG_CONVMAJORITY = 0x4000
    }

    /// <summary>
    /// Whether IDL runs inside or outside the container app's process
    /// </summary>
    public enum IDLBML_ProcessControl
    {
        /// <summary>
        /// INPROC is 0, the default of an unset enum field, so a field of this type that was never
        /// assigned reads as INPROC.
        /// </summary>
        IDLBML_CONTROL_INPROC = 0,
        IDLBML_CONTROL_OUTPROC = 1,
    }
}
