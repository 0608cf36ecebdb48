/*
 * Passes the event source's _DIDLWrapperEvents calls on to managed delegates. Each of the twelve
 * interface methods checks its own m_…Delegate field and invokes it with the same arguments when
 * it is set; when the field is null the call does nothing. The delegate fields and m_dwCookie are
 * public so that the code advising this sink can fill them in, and the constructor starts them all
 * empty. The ref bCancel argument passes straight through. A value a handler writes there reaches
 * the source, and with no handler the source gets its own value back.
 */
namespace magnetopause2Lib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FHidden marks the type as hidden in the type library. ClassInterfaceType.None means no class
    /// interface is generated, so COM sees this object only through _DIDLWrapperEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DIDLWrapperEvents_SinkHelper : _DIDLWrapperEvents
    {
        
        /// <summary>
        /// Holds one delegate per event, and that delegate may be multicast. Invoking a multicast
        /// delegate runs every handler in it in order, and each handler sees the bCancel value the
        /// previous one left.
        /// </summary>
        public _DIDLWrapperEvents_OnMouseDownEventHandler m_OnMouseDownDelegate;
        
        public _DIDLWrapperEvents_OnMouseUpEventHandler m_OnMouseUpDelegate;
        
        public _DIDLWrapperEvents_OnMouseMoveEventHandler m_OnMouseMoveDelegate;
        
        public _DIDLWrapperEvents_OnMouseDoubleClickEventHandler m_OnMouseDoubleClickDelegate;
        
        public _DIDLWrapperEvents_OnMouseWheelEventHandler m_OnMouseWheelDelegate;
        
        public _DIDLWrapperEvents_OnMouseEnterEventHandler m_OnMouseEnterDelegate;
        
        public _DIDLWrapperEvents_OnMouseExitEventHandler m_OnMouseExitDelegate;
        
        public _DIDLWrapperEvents_OnKeyDownEventHandler m_OnKeyDownDelegate;
        
        public _DIDLWrapperEvents_OnKeyUpEventHandler m_OnKeyUpDelegate;
        
        public _DIDLWrapperEvents_OnSizeEventHandler m_OnSizeDelegate;
        
        public _DIDLWrapperEvents_OnIDLNotifyEventHandler m_OnIDLNotifyDelegate;
        
        public _DIDLWrapperEvents_OnIDLOutputEventHandler m_OnIDLOutputDelegate;
        
        /// <summary>
        /// Cookie that identifies this sink's connection. It is 0 until a value is stored, and
        /// unadvising the connection needs the stored value.
        /// </summary>
        public int m_dwCookie;
        
        public void OnMouseDown(int idx, int nFlags, int cxPos, int cyPos, ref int bCancel)
        {
            if ((this.m_OnMouseDownDelegate != null))
            {
                // bCancel is passed by reference, so whatever the handler leaves in it is what the
                // source reads after the call. It is the only way this method reports back.
                this.m_OnMouseDownDelegate(idx, nFlags, cxPos, cyPos, ref bCancel);
                return;
            }
        }
        
        public void OnMouseUp(int idx, int nFlags, int cxPos, int cyPos, ref int bCancel)
        {
            if ((this.m_OnMouseUpDelegate != null))
            {
                this.m_OnMouseUpDelegate(idx, nFlags, cxPos, cyPos, ref bCancel);
                return;
            }
        }
        
        public void OnMouseMove(int idx, int nFlags, int cxPos, int cyPos, ref int bCancel)
        {
            if ((this.m_OnMouseMoveDelegate != null))
            {
                this.m_OnMouseMoveDelegate(idx, nFlags, cxPos, cyPos, ref bCancel);
                return;
            }
        }
        
        public void OnMouseDoubleClick(int idx, int nFlags, int cxPos, int cyPos, ref int bCancel)
        {
            if ((this.m_OnMouseDoubleClickDelegate != null))
            {
                this.m_OnMouseDoubleClickDelegate(idx, nFlags, cxPos, cyPos, ref bCancel);
                return;
            }
        }
        
        public void OnMouseWheel(int idx, int nFlags, int nDelta, int cxPos, ref int bCancel)
        {
            if ((this.m_OnMouseWheelDelegate != null))
            {
                // Arguments go on in the order this method receives them: nDelta third, then
                // cxPos, with no y position.
                this.m_OnMouseWheelDelegate(idx, nFlags, nDelta, cxPos, ref bCancel);
                return;
            }
        }
        
        public void OnMouseEnter()
        {
            if ((this.m_OnMouseEnterDelegate != null))
            {
                // Enter and exit carry no arguments, so the handler learns only that the event
                // happened.
                this.m_OnMouseEnterDelegate();
                return;
            }
        }
        
        public void OnMouseExit()
        {
            if ((this.m_OnMouseExitDelegate != null))
            {
                this.m_OnMouseExitDelegate();
                return;
            }
        }
        
        public void OnKeyDown(int idx, int nVKey, ref int bCancel)
        {
            if ((this.m_OnKeyDownDelegate != null))
            {
                this.m_OnKeyDownDelegate(idx, nVKey, ref bCancel);
                return;
            }
        }
        
        public void OnKeyUp(int idx, int nKeyCode, ref int bCancel)
        {
            if ((this.m_OnKeyUpDelegate != null))
            {
                this.m_OnKeyUpDelegate(idx, nKeyCode, ref bCancel);
                return;
            }
        }
        
        public void OnSize(int width, int height, ref int bCancel)
        {
            if ((this.m_OnSizeDelegate != null))
            {
                this.m_OnSizeDelegate(width, height, ref bCancel);
                return;
            }
        }
        
        public void OnIDLNotify(string tag, string value)
        {
            if ((this.m_OnIDLNotifyDelegate != null))
            {
                // Both strings are handed on unchanged, so a null from the source reaches the
                // handler as null.
                this.m_OnIDLNotifyDelegate(tag, value);
                return;
            }
        }
        
        public void OnIDLOutput(string output)
        {
            if ((this.m_OnIDLOutputDelegate != null))
            {
                this.m_OnIDLOutputDelegate(output);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only this assembly can create sinks. The assignments restate the defaults
        /// that a new object already has.
        /// </summary>
        internal _DIDLWrapperEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnMouseDownDelegate = null;
            this.m_OnMouseUpDelegate = null;
            this.m_OnMouseMoveDelegate = null;
            this.m_OnMouseDoubleClickDelegate = null;
            this.m_OnMouseWheelDelegate = null;
            this.m_OnMouseEnterDelegate = null;
            this.m_OnMouseExitDelegate = null;
            this.m_OnKeyDownDelegate = null;
            this.m_OnKeyUpDelegate = null;
            this.m_OnSizeDelegate = null;
            this.m_OnIDLNotifyDelegate = null;
            this.m_OnIDLOutputDelegate = null;
        }
    }
}
