/*
 * Declares the managed side of a COM class so .NET code can create the component and call it. No
 * method here has a managed body: each is an extern InternalCall stub that the runtime forwards to
 * the COM object. Creating an instance activates the COM class registered under the Guid
 * attribute. Because ClassInterfaceType.None stops the runtime from generating a class interface,
 * callers reach the object only through the interfaces the class lists. Strings cross as BSTRs and
 * object arguments as VARIANTs, as each MarshalAs states, and ComSourceInterfaces names
 * _DIDLWrapperEvents as the outgoing interface whose callbacks feed the _DIDLWrapperEvents_Event
 * events.
 */
namespace Atmosphere_SliceR_RevisedLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.GuidAttribute("8561420F-157B-4D8F-9136-0D79FC42F22A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("Atmosphere_SliceR_RevisedLib._DIDLWrapperEvents\0\0")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public partial class Atmosphere_SliceR_RevisedClass : Atmosphere_SliceR_Revised, IAtmosphere_SliceR_Revised, _DIDLWrapperEvents_Event {
        
        /// <summary>
        /// DispIds run from 1610743809 here up by one per method to 1610743834 on ZOOM_VOLUME, and
        /// each equals the Id on the same method in IAtmosphere_SliceR_Revised. Keep both files in
        /// step so late-bound and interface calls name the same member. A null Name is marshalled
        /// as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        public virtual extern void SetProcessName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// The marshaller copies the returned BSTR into a managed string and frees the native copy,
        /// so callers get an ordinary string. A null BSTR comes back as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        public virtual extern string GetProcessName();
        
        /// <summary>
        /// Takes no input and only reads a string from the COM object, marshalled the same way as
        /// GetProcessName's result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        public virtual extern string GetIDLObjectVariableName();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        public virtual extern string GetIDLObjectClassName();
        
        /// <summary>
        /// UnmanagedType.Struct makes Value a VARIANT whose type follows the managed object passed.
        /// For example, a boxed double becomes VT_R8 and a double[] becomes a SAFEARRAY of doubles.
        /// bstrVar names the target on the COM side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        public virtual extern void SetIDLVariable([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// This is the reverse of SetIDLVariable: the returned VARIANT becomes a managed object
        /// that callers must cast. A VT_I4 result unboxes as int, and an empty VARIANT arrives as
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        public virtual extern object GetIDLVariable([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar);
        
        /// <summary>
        /// The declaration returns void instead of keeping the HRESULT, so a failing HRESULT from
        /// this call is raised as a managed exception. GetLastError is a separate call that returns
        /// a string from the object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        public virtual extern void ExecuteString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCmd);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743816)]
        public virtual extern string GetLastError();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        public virtual extern void Abort();
        
        /// <summary>
        /// argc is a plain 32-bit int, while argval and argpal each cross as one VARIANT, so
        /// several values travel as managed arrays that become SAFEARRAYs. Nothing on the managed
        /// side checks argc against their lengths.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743818)]
        public virtual extern void CreateObject([System.Runtime.InteropServices.InAttribute()] int argc, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal);
        
        /// <summary>
        /// Takes the same arguments as CreateObject plus flags, an int passed to the COM object
        /// unchanged. The declaration places no limit on which bits may be set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743819)]
        public virtual extern void CreateObjectEx([System.Runtime.InteropServices.InAttribute()] int argc, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal, [System.Runtime.InteropServices.InAttribute()] int flags);
        
        /// <summary>
        /// Calling this does not release the runtime callable wrapper, so the managed reference
        /// stays live until the wrapper itself is released.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743820)]
        public virtual extern void DestroyObject();
        
        /// <summary>
        /// ALPHA_CHANNEL is a double passed by value. The declaration sets no range, so any limits
        /// apply on the COM side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743821)]
        public virtual extern void CHANGE_ALFA([System.Runtime.InteropServices.InAttribute()] double ALPHA_CHANNEL);
        
        /// <summary>
        /// COLORBAR_RANGE is a single VARIANT, so a range given as a double[] with two items
        /// reaches the object as a one-dimensional SAFEARRAY of doubles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743822)]
        public virtual extern void CHANGE_COLORBAR([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object COLORBAR_RANGE);
        
        /// <summary>
        /// Takes eleven positional arguments: FILE_NAME as a BSTR, then YEAR through MINUTE as
        /// 16-bit shorts, then ALTITUDE, F107, AP, AE and SYMH as doubles. An int year must be cast
        /// to short, whose range ends at 32767.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743823)]
        public virtual extern void CHANGE_DATA([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FILE_NAME, [System.Runtime.InteropServices.InAttribute()] short YEAR, [System.Runtime.InteropServices.InAttribute()] short MONTH, [System.Runtime.InteropServices.InAttribute()] short DAY, [System.Runtime.InteropServices.InAttribute()] short HOUR, [System.Runtime.InteropServices.InAttribute()] short MINUTE, [System.Runtime.InteropServices.InAttribute()] double ALTITUDE, [System.Runtime.InteropServices.InAttribute()] double F107, [System.Runtime.InteropServices.InAttribute()] double AP, [System.Runtime.InteropServices.InAttribute()] double AE, [System.Runtime.InteropServices.InAttribute()] double SYMH);
        
        /// <summary>
        /// PROJECTION is a 16-bit short. Which values the COM object accepts is not fixed by this
        /// declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743824)]
        public virtual extern void CHANGE_PROJECTION([System.Runtime.InteropServices.InAttribute()] short PROJECTION);
        
        /// <summary>
        /// CREATEOBJECTS, DESTROY_OCX and DRAW_PICTURE take no arguments and return nothing. Their
        /// effects show up only in later state of the COM object, or as an exception when the
        /// HRESULT fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743825)]
        public virtual extern void CREATEOBJECTS();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743826)]
        public virtual extern void DESTROY_OCX();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743827)]
        public virtual extern void DRAW_PICTURE();
        
        /// <summary>
        /// LIGHT_HIDE is a 16-bit integer, not a bool, and so are the arguments of SHOW_CHINA and
        /// the two SLICE_*_HIDE methods. Callers therefore pass numbers such as 0 or 1, since no
        /// bool conversion happens in marshalling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743828)]
        public virtual extern void HIDE_LIGHT([System.Runtime.InteropServices.InAttribute()] short LIGHT_HIDE);
        
        /// <summary>
        /// ANGLE is a double passed by value. Neither its units nor any wrap-around is defined by
        /// this declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743829)]
        public virtual extern void ROTATE_VOLUME([System.Runtime.InteropServices.InAttribute()] double ANGLE);
        
        /// <summary>
        /// FILE_NAME and FORMAT_STRING both cross as BSTRs without any managed check, so a bad path
        /// or format only shows up through what the COM object returns, and a failing HRESULT is
        /// raised as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743830)]
        public virtual extern void SAVE_PICTURE([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FILE_NAME, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FORMAT_STRING);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743831)]
        public virtual extern void SHOW_CHINA([System.Runtime.InteropServices.InAttribute()] short CHINA_SHOW);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743832)]
        public virtual extern void SLICE_ALTITUDE_HIDE([System.Runtime.InteropServices.InAttribute()] short HIDE);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743833)]
        public virtual extern void SLICE_GRID_HIDE([System.Runtime.InteropServices.InAttribute()] short HIDE);
        
        /// <summary>
        /// ZOOM is a double passed by value. As with ROTATE_VOLUME, no range is enforced here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743834)]
        public virtual extern void ZOOM_VOLUME([System.Runtime.InteropServices.InAttribute()] double ZOOM);
    }
}
