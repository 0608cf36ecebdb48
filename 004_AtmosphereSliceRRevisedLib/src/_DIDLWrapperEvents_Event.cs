
/*
 * Wires the control's COM events into .NET events. _DIDLWrapperEvents_Event lists twelve events,
 * and Atmosphere_SliceR_Revised joins them with the default interface.
 * Atmosphere_SliceR_RevisedClass declares the same events as extern events whose accessors the
 * runtime supplies. The provider part maps each interface event onto its add_ and remove_ methods.
 * Its Cleanup unadvises every stored sink helper by its m_dwCookie and then releases the
 * connection point. m_ConnectionPoint and m_aEventSinkHelpers are the shared state, and they are
 * read and cleared under a lock on the provider instance.
 */
namespace Atmosphere_SliceR_RevisedLib {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event interface of _DIDLWrapperEvents: subscribing to one of these events on the control
    /// goes through _DIDLWrapperEvents_EventProvider, which advises a sink on the control's
    /// connection point.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents), typeof(Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _DIDLWrapperEvents_Event {
        /// <summary>
        /// A handler added to any of these through an interface reference reaches the provider's
        /// explicit implementations further down.
        /// </summary>
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDownEventHandler OnMouseDown;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseUpEventHandler OnMouseUp;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseMoveEventHandler OnMouseMove;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDoubleClickEventHandler OnMouseDoubleClick;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseEnterEventHandler OnMouseEnter;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseExitEventHandler OnMouseExit;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyDownEventHandler OnKeyDown;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyUpEventHandler OnKeyUp;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnSizeEventHandler OnSize;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLNotifyEventHandler OnIDLNotify;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLOutputEventHandler OnIDLOutput;
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseWheelEventHandler OnMouseWheel;
    }

    /// <summary>
    /// Coclass interface: the default interface IAtmosphere_SliceR_Revised with the control's events.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("6E4B29AA-CF87-4726-8346-919B0BFC92EC")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(Atmosphere_SliceR_RevisedLib.Atmosphere_SliceR_RevisedClass))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface Atmosphere_SliceR_Revised : Atmosphere_SliceR_RevisedLib.IAtmosphere_SliceR_Revised, Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event {
    }

    public partial class Atmosphere_SliceR_RevisedClass {

        /// <summary>
        /// The extern keyword together with InternalCall means these accessors have no C# body. The
        /// runtime supplies their implementation.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDownEventHandler OnMouseDown;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseUpEventHandler OnMouseUp;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseMoveEventHandler OnMouseMove;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDoubleClickEventHandler OnMouseDoubleClick;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseEnterEventHandler OnMouseEnter;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseExitEventHandler OnMouseExit;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyDownEventHandler OnKeyDown;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyUpEventHandler OnKeyUp;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnSizeEventHandler OnSize;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLNotifyEventHandler OnIDLNotify;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLOutputEventHandler OnIDLOutput;
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseWheelEventHandler OnMouseWheel;
    }

    internal sealed partial class _DIDLWrapperEvents_EventProvider {

        /// <summary>
        /// Explicit implementation, reachable only through a _DIDLWrapperEvents_Event reference.
        /// Both accessors just forward the handler to add_OnMouseDown and remove_OnMouseDown, so
        /// any advising or bookkeeping happens in those methods.
        /// </summary>
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDownEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnMouseDown {
            add { this.add_OnMouseDown(value); }
            remove { this.remove_OnMouseDown(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseUpEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnMouseUp {
            add { this.add_OnMouseUp(value); }
            remove { this.remove_OnMouseUp(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseMoveEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnMouseMove {
            add { this.add_OnMouseMove(value); }
            remove { this.remove_OnMouseMove(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseDoubleClickEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnMouseDoubleClick {
            add { this.add_OnMouseDoubleClick(value); }
            remove { this.remove_OnMouseDoubleClick(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseEnterEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnMouseEnter {
            add { this.add_OnMouseEnter(value); }
            remove { this.remove_OnMouseEnter(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseExitEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnMouseExit {
            add { this.add_OnMouseExit(value); }
            remove { this.remove_OnMouseExit(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyDownEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnKeyDown {
            add { this.add_OnKeyDown(value); }
            remove { this.remove_OnKeyDown(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnKeyUpEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnKeyUp {
            add { this.add_OnKeyUp(value); }
            remove { this.remove_OnKeyUp(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnSizeEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnSize {
            add { this.add_OnSize(value); }
            remove { this.remove_OnSize(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLNotifyEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnIDLNotify {
            add { this.add_OnIDLNotify(value); }
            remove { this.remove_OnIDLNotify(value); }
        }

        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnIDLOutputEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnIDLOutput {
            add { this.add_OnIDLOutput(value); }
            remove { this.remove_OnIDLOutput(value); }
        }

        /// <summary>
        /// Same forwarding pattern as the others. A new event needs an entry in the interface, in
        /// the class and here, plus matching add_ and remove_ methods.
        /// </summary>
        event Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_OnMouseWheelEventHandler Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_Event.OnMouseWheel {
            add { this.add_OnMouseWheel(value); }
            remove { this.remove_OnMouseWheel(value); }
        }

        /// <summary>
        /// Runs on the finalizer thread when the provider is collected. Cleanup takes the lock on
        /// this instance first, so it does not interleave with other code that locks the same
        /// provider.
        /// </summary>
        ~_DIDLWrapperEvents_EventProvider() {
            this.Cleanup();
        }
        
        /// <summary>
        /// Unadvises every sink still advised and releases the connection point, as the last
        /// remove does; runs from Dispose and from the finalizer, so it swallows the failures of a
        /// control that is already gone.
        /// </summary>
        private void Cleanup() {
            // Flag for Monitor.Enter(object, ref bool). It becomes true only once the lock is
            // actually held, so the finally block exits the monitor only if it was entered, even
            // when Enter itself fails.
            bool __AdvisedPreviously = false;
            try {
                System.Threading.Monitor.Enter(this, ref __AdvisedPreviously);
                // A null connection point means no sink was advised or Cleanup has already run.
                // Returning here still goes through finally, which releases the lock, so repeated
                // calls do nothing further.
                if ((this.m_ConnectionPoint == null)) {
                    return;
                }
                // Walks the helpers in stored order. For example, with two helpers whose cookies
                // are 5 and 9, Unadvise(5) runs and then Unadvise(9), each ending one connection
                // on the control.
                int count = this.m_aEventSinkHelpers.Count;
                for (int index = 0; (index < count); index = (index + 1)) {
                    Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper helper = ((Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                    // If one Unadvise throws, the catch below ends the whole step. Helpers after
                    // it are not unadvised, ReleaseComObject is not reached and both fields stay
                    // set, so a later call to Cleanup would run the loop again from the start.
                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                }
                // Drops the provider's reference on the connection point's runtime callable
                // wrapper. The COM object can then be freed once nothing else holds it.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                // The null check above looks for these cleared fields on the next call. Once the
                // list is dropped, the helpers it held, and their delegates, can be collected.
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
            }
            catch (System.Exception) {
            }
            finally {
                // Exit must pair with a successful Enter. Calling it without holding the lock
                // would throw SynchronizationLockException.
                if (__AdvisedPreviously) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
