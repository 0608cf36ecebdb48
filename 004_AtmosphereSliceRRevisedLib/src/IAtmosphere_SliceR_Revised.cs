/*
 * Declares the COM interface through which managed code calls the component. Each member is an
 * InternalCall stub dispatched to the implementing COM object. Member names, DispIds and
 * marshalling settings match those on Atmosphere_SliceR_RevisedClass, which implements this
 * interface. With no InterfaceType attribute, a ComImport interface is treated as dual and its
 * members are bound to vtable slots in declaration order. That order must therefore stay aligned
 * with the component's own layout: moving or inserting a member sends calls to the wrong slot.
 */
namespace Atmosphere_SliceR_RevisedLib {
    using System.Runtime.InteropServices;
    
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    [System.Runtime.InteropServices.GuidAttribute("6E4B29AA-CF87-4726-8346-919B0BFC92EC")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAtmosphere_SliceR_Revised {
        
        /// <summary>
        /// This is the first declared member, so it takes the first slot after the IUnknown and
        /// IDispatch methods. Its DispId is the lowest of the set, and each later member's Id is
        /// one higher.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        void SetProcessName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// A null BSTR from the object maps to a null string, so callers should not assume the
        /// result is non-null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        string GetProcessName();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        string GetIDLObjectVariableName();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        string GetIDLObjectClassName();
        
        /// <summary>
        /// The name comes first and the value second. When the value is itself a string, swapping
        /// them still compiles and sends the value text as the name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        void SetIDLVariable([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// A numeric array comes back as a managed array converted from the SAFEARRAY. The caller
        /// casts it to the matching element type, for example double[] for a VT_R8 array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        object GetIDLVariable([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar);
        
        /// <summary>
        /// Each call carries one BSTR of command text. There is no batch form, so a sequence of
        /// commands is sent as repeated calls in the order needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        void ExecuteString([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCmd);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743816)]
        string GetLastError();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        void Abort();
        
        /// <summary>
        /// Passing null for argval or argpal sends an empty VARIANT in that position rather than
        /// leaving the argument out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743818)]
        void CreateObject([System.Runtime.InteropServices.In] int argc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal);
        
        /// <summary>
        /// flags is the only argument added over CreateObject and it comes last, so the first three
        /// arguments line up with CreateObject's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743819)]
        void CreateObjectEx([System.Runtime.InteropServices.In] int argc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal, [System.Runtime.InteropServices.In] int flags);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743820)]
        void DestroyObject();
        
        /// <summary>
        /// Numeric setters take either double (here, ROTATE_VOLUME, ZOOM_VOLUME) or short
        /// (CHANGE_PROJECTION and the show and hide methods). An int passed where a short is
        /// declared needs an explicit cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743821)]
        void CHANGE_ALFA([System.Runtime.InteropServices.In] double ALPHA_CHANNEL);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743822)]
        void CHANGE_COLORBAR([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object COLORBAR_RANGE);
        
        /// <summary>
        /// Arguments are matched by position, so swapping two arguments of the same type, such as
        /// MONTH and DAY, still compiles and is sent as given with no check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743823)]
        void CHANGE_DATA([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FILE_NAME, [System.Runtime.InteropServices.In] short YEAR, [System.Runtime.InteropServices.In] short MONTH, [System.Runtime.InteropServices.In] short DAY, [System.Runtime.InteropServices.In] short HOUR, [System.Runtime.InteropServices.In] short MINUTE, [System.Runtime.InteropServices.In] double ALTITUDE, [System.Runtime.InteropServices.In] double F107, [System.Runtime.InteropServices.In] double AP, [System.Runtime.InteropServices.In] double AE, [System.Runtime.InteropServices.In] double SYMH);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743824)]
        void CHANGE_PROJECTION([System.Runtime.InteropServices.In] short PROJECTION);
        
        /// <summary>
        /// Neither this member nor DESTROY_OCX takes arguments, and nothing in the interface forces
        /// either one to be called before the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743825)]
        void CREATEOBJECTS();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743826)]
        void DESTROY_OCX();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743827)]
        void DRAW_PICTURE();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743828)]
        void HIDE_LIGHT([System.Runtime.InteropServices.In] short LIGHT_HIDE);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743829)]
        void ROTATE_VOLUME([System.Runtime.InteropServices.In] double ANGLE);
        
        /// <summary>
        /// Two BSTR arguments of the same type: if FILE_NAME and FORMAT_STRING are swapped, the
        /// call still compiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743830)]
        void SAVE_PICTURE([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FILE_NAME, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FORMAT_STRING);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743831)]
        void SHOW_CHINA([System.Runtime.InteropServices.In] short CHINA_SHOW);
        
        /// <summary>
        /// SLICE_ALTITUDE_HIDE and SLICE_GRID_HIDE share one signature, a short named HIDE, so only
        /// the method chosen tells which part the value applies to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743832)]
        void SLICE_ALTITUDE_HIDE([System.Runtime.InteropServices.In] short HIDE);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743833)]
        void SLICE_GRID_HIDE([System.Runtime.InteropServices.In] short HIDE);
        
        /// <summary>
        /// This is the last member and the last slot. New members belong after it so that existing
        /// slots keep their positions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743834)]
        void ZOOM_VOLUME([System.Runtime.InteropServices.In] double ZOOM);
    }
}
