/*
 * Declares a creatable COM class, fixed by its Guid, whose members are all extern InternalCall
 * stubs with no managed body, so the runtime forwards each call to the COM object. Strings cross
 * as BSTR and object arguments as VARIANT. With ClassInterfaceType.None the class exposes no
 * interface of its own: callers reach it through the Imagnetopause2 and magnetopause2 interfaces
 * it implements. Events from the _DIDLWrapperEvents source interface are subscribed to through
 * _DIDLWrapperEvents_Event. The members cover naming, variable access, command execution and
 * object lifetime, plus uppercase calls that take shorts and floats for surfaces, display values,
 * clipping and picture output.
 */
namespace magnetopause2Lib
{
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("B3C7CAE1-E09D-4A26-A7D8-AD1E42C865EE")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComSourceInterfaces("magnetopause2Lib._DIDLWrapperEvents\0\0")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class magnetopause2Class : Imagnetopause2, magnetopause2, _DIDLWrapperEvents_Event
    {
        /// <summary>
        /// Each DispId must stay the one the COM type declares, or late-bound IDispatch callers
        /// would reach a different member or fail. The values here run consecutively in declaration
        /// order, from this member down to ZOOMINOUT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743809)]
        public virtual extern void SetProcessName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Takes no arguments and turns the returned BSTR into a managed string; what it returns is
        /// decided by the COM object, not by any managed field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743810)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetProcessName();

        /// <summary>
        /// This method and GetIDLObjectClassName have the same shape: no arguments and a BSTR
        /// result marshaled to string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743811)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetIDLObjectVariableName();

        /// <summary>
        /// Same marshaling as GetIDLObjectVariableName; only the DispId and name differ.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743812)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetIDLObjectClassName();

        /// <summary>
        /// Value is marshaled as a VARIANT, so it must be something the interop marshaler can
        /// convert, such as a number, a string or an array. An array becomes a SAFEARRAY inside the
        /// VARIANT. bstrVar is the same kind of name GetIDLVariable takes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743813)]
        public virtual extern void SetIDLVariable([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// The VARIANT result arrives as a boxed managed object whose runtime type follows the
        /// VARIANT's type, so callers must test or cast it before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743814)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetIDLVariable([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrVar);

        /// <summary>
        /// The signature is not PreserveSig, so a failing HRESULT from the COM object surfaces as a
        /// COMException here rather than as a return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743815)]
        public virtual extern void ExecuteString([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCmd);

        /// <summary>
        /// Takes no arguments and returns a BSTR as a managed string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743816)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetLastError();

        /// <summary>
        /// Has no arguments and no result, so a caller sees only a normal return or an exception
        /// raised from a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743817)]
        public virtual extern void Abort();

        /// <summary>
        /// argc crosses as a 32-bit int, and argval and argpal each cross as a VARIANT, so managed
        /// arrays passed here are wrapped as SAFEARRAYs by the marshaler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743818)]
        public virtual extern void CreateObject([System.Runtime.InteropServices.In] int argc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal);

        /// <summary>
        /// Takes the same three arguments in the same order as CreateObject, plus a trailing 32-bit
        /// int flags.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743819)]
        public virtual extern void CreateObjectEx([System.Runtime.InteropServices.In] int argc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argval, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object argpal, [System.Runtime.InteropServices.In] int flags);

        /// <summary>
        /// Takes no arguments; like the other void members, any failure comes back as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743820)]
        public virtual extern void DestroyObject();

        /// <summary>
        /// FOPACITY is a 32-bit float, so a double must be narrowed by the caller. For example, 0.5
        /// converts exactly, while 0.1 becomes the nearest float, about 0.100000001.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743821)]
        public virtual extern void CHAGEOPACITY([System.Runtime.InteropServices.In] float FOPACITY);

        /// <summary>
        /// Its one float has the same name as the last parameter of CREATEAGAINMAGNETOPAUSESURFACE.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743822)]
        public virtual extern void CHANGELIGHTINTENSITY([System.Runtime.InteropServices.In] float FLIGHTINTENSITY);

        /// <summary>
        /// FMIN and FMAX match, by name and order, the two floats just before FLIGHTINTENSITY in
        /// CREATEAGAINMAGNETOPAUSESURFACE. The signature itself enforces no order between them, so
        /// FMIN greater than FMAX is passed through unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743823)]
        public virtual extern void CHANGEMINMAX([System.Runtime.InteropServices.In] float FMIN, [System.Runtime.InteropServices.In] float FMAX);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743824)]
        public virtual extern void CLEANUPCLIPPLANES();

        /// <summary>
        /// Takes eighteen arguments: six shorts named IYEAR through ISECOND, then four groups of a
        /// short, a float and a short, named for X, Y, Z and FAI. Every short is 16-bit, with a
        /// range of -32768 to 32767, so int values need an explicit cast. Arguments are positional,
        /// so swapping two groups compiles but sends the wrong values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743825)]
        public virtual extern void CLIPPING([System.Runtime.InteropServices.In] short IYEAR, [System.Runtime.InteropServices.In] short IMONTH, [System.Runtime.InteropServices.In] short IDAY, [System.Runtime.InteropServices.In] short IHOUR, [System.Runtime.InteropServices.In] short IMINUTE, [System.Runtime.InteropServices.In] short ISECOND, [System.Runtime.InteropServices.In] short IXISCLIP, [System.Runtime.InteropServices.In] float FCLIPX, [System.Runtime.InteropServices.In] short GSMXDIRECT, [System.Runtime.InteropServices.In] short IYISCLIP, [System.Runtime.InteropServices.In] float FCLIPY, [System.Runtime.InteropServices.In] short GSMYDIRECT, [System.Runtime.InteropServices.In] short IZISCLIP, [System.Runtime.InteropServices.In] float FCLIPZ, [System.Runtime.InteropServices.In] short GSMZDIRECT, [System.Runtime.InteropServices.In] short IFAIISCLIP, [System.Runtime.InteropServices.In] float FCLIPFAI, [System.Runtime.InteropServices.In] short GSMFAIDIRECT);

        /// <summary>
        /// OUTFILE is passed as a BSTR, the same single-parameter shape as SAVEMULTIPLEPICTURE.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743826)]
        public virtual extern void CLOSEPICTURE([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OUTFILE);

        /// <summary>
        /// Its first fourteen parameters match CREATEMAGNETOPAUSESURFACE's in name, type and order.
        /// It adds FMIN, FMAX and FLIGHTINTENSITY at the end, which are the arguments of
        /// CHANGEMINMAX and CHANGELIGHTINTENSITY.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743827)]
        public virtual extern void CREATEAGAINMAGNETOPAUSESURFACE([System.Runtime.InteropServices.In] short IYEAR, [System.Runtime.InteropServices.In] short IMONTH, [System.Runtime.InteropServices.In] short IDAY, [System.Runtime.InteropServices.In] short IHOUR, [System.Runtime.InteropServices.In] short IMINUTE, [System.Runtime.InteropServices.In] short ISECOND, [System.Runtime.InteropServices.In] float FDENSITY, [System.Runtime.InteropServices.In] float FHA_H, [System.Runtime.InteropServices.In] float FVX_GSM, [System.Runtime.InteropServices.In] float FVY_GSM, [System.Runtime.InteropServices.In] float FVZ_GSM, [System.Runtime.InteropServices.In] float FBX_GSM, [System.Runtime.InteropServices.In] float FBY_GSM, [System.Runtime.InteropServices.In] float FBZ_GSM, [System.Runtime.InteropServices.In] float FMIN, [System.Runtime.InteropServices.In] float FMAX, [System.Runtime.InteropServices.In] float FLIGHTINTENSITY);

        /// <summary>
        /// Takes six shorts and then eight floats. The floats are all the same type, so passing
        /// FBX_GSM where FVX_GSM belongs compiles but sends the values swapped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743828)]
        public virtual extern void CREATEMAGNETOPAUSESURFACE([System.Runtime.InteropServices.In] short IYEAR, [System.Runtime.InteropServices.In] short IMONTH, [System.Runtime.InteropServices.In] short IDAY, [System.Runtime.InteropServices.In] short IHOUR, [System.Runtime.InteropServices.In] short IMINUTE, [System.Runtime.InteropServices.In] short ISECOND, [System.Runtime.InteropServices.In] float FDENSITY, [System.Runtime.InteropServices.In] float FHA_H, [System.Runtime.InteropServices.In] float FVX_GSM, [System.Runtime.InteropServices.In] float FVY_GSM, [System.Runtime.InteropServices.In] float FVZ_GSM, [System.Runtime.InteropServices.In] float FBX_GSM, [System.Runtime.InteropServices.In] float FBY_GSM, [System.Runtime.InteropServices.In] float FBZ_GSM);

        /// <summary>
        /// Takes a single BSTR path argument and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743829)]
        public virtual extern void SAVEMULTIPLEPICTURE([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OUTFILE);

        /// <summary>
        /// Takes no arguments; this method and SHOWGSMCOORDINATE have identical signatures and
        /// differ only in DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743830)]
        public virtual extern void SHOWGEOCOORDINATE();

        /// <summary>
        /// Same empty signature as SHOWGEOCOORDINATE, one DispId later.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743831)]
        public virtual extern void SHOWGSMCOORDINATE();

        /// <summary>
        /// DZOOMVAL is declared float despite its name, so a double argument needs an explicit cast
        /// and is rounded to 32-bit precision.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1610743832)]
        public virtual extern void ZOOMINOUT([System.Runtime.InteropServices.In] float DZOOMVAL);
    }
}
