/*
 * Declares managed wrappers for COM classes, so .NET code can create these objects and call them
 * through the interfaces each class lists. Every method is an extern InternalCall with no managed
 * body. The runtime forwards each call to the COM object through the matching interface and
 * marshals the arguments as the attributes say. Six classes share one group of graph-segment
 * members, from GetClassID through Decompose, and the composition classes add Compose, Up and
 * Down, which pass IMSVidGraphSegment references in and out. Two collection classes turn their COM
 * enumerators into IEnumerator so foreach works on them. No managed fields are declared anywhere.
 */
namespace MSVidCtlLib {
    
    
    /// <summary>
    /// ComImport and Guid together make `new MSVidEncoderToStreamBufferSinkClass()` ask COM to
    /// create the object whose class ID is this GUID. The class must therefore be registered on the
    /// machine, or construction throws a COMException. ClassInterfaceType.None means no extra class
    /// interface is exposed, so callers reach the object only through the two interfaces on the
    /// declaration. FCanCreate marks the type as creatable in its type library. Changing the GUID
    /// makes `new` target a different COM class.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A0B9B497-AFBC-45AD-A8A6-9B077C40D4F2")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class MSVidEncoderToStreamBufferSinkClass : MSVidCtlLib.IMSVidCompositionSegment, MSVidCtlLib.MSVidEncoderToStreamBufferSink {
        
        /// <summary>
        /// GetClassID fills pClassID through an out Guid, which is marshaled as a pointer to a
        /// 16-byte GUID. Because it is out, the caller need not initialize the variable, and any
        /// earlier value is replaced on return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);
        
        /// <summary>
        /// EnumFilters hands back an IEnumFilters pointer in pNewEnum. MarshalAs Interface wraps
        /// the returned pointer in a runtime callable wrapper. A null pointer from the object
        /// arrives as null, so check the result before enumerating.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnumFilters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IEnumFilters pNewEnum);
        
        /// <summary>
        /// Build, PreRun, PostRun, PreStop and PostStop take no arguments and return nothing to
        /// managed code. Their whole effect happens inside the COM object, and nothing in these
        /// declarations enforces an order among them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Build();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostStop();
        
        /// <summary>
        /// OnEventNotify passes an event code and two parameters by value. ComAliasName records
        /// that the type library calls the two parameters LONG_PTR, while this managed signature
        /// fixes them as 32-bit int values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OnEventNotify(int lEventCode, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm1, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm2);
        
        /// <summary>
        /// Decompose, like the other segment members, is forwarded straight to the COM object with
        /// no managed code around it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Decompose();
        
        /// <summary>
        /// Compose takes the upstream and downstream segments as interface pointers marked [In].
        /// The object receives them but cannot replace the caller's references. A null argument is
        /// sent as a null interface pointer, and the COM side decides how to react. Both parameters
        /// have the same type, so swapping them still compiles; the caller must keep the order
        /// right.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Compose([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment upstream, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment downstream);
        
        /// <summary>
        /// Up and Down each hand back one IMSVidGraphSegment through an out parameter wrapped as an
        /// interface. Nothing in the declaration ties the result to the segments given to Compose,
        /// so a null result must be expected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Up([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment upstream);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Down([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment downstream);
    }
    
    /// <summary>
    /// A creatable COM class for a single feature. FHidden and FRestricted in its type-library
    /// flags keep it out of object browsers and macro or scripting use, but `new` still creates it
    /// by this GUID. DefaultMemberAttribute("Name") names Name as the member that late-bound calls
    /// without a member name resolve to, such as Type.InvokeMember with an empty name.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("7748530B-C08A-47EA-B24C-BE8695FF405F")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FRestricted)]
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MSVidFeatureClass : MSVidCtlLib.IMSVidFeature, MSVidCtlLib.MSVidFeature {
        
        /// <summary>
        /// IsEqualDevice takes another IMSVidDevice as an in-only interface pointer and returns a
        /// bool, which COM interop marshals by default as VARIANT_BOOL. DispId 144 is the dispatch
        /// ID late-bound callers use for this method, and it must match the implemented interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(144)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsEqualDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidDevice Device);
    }
    
    /// <summary>
    /// A creatable COM collection whose Add takes MSVidFeature items. Implementing
    /// System.Collections.IEnumerable alongside the COM interfaces lets C# foreach walk it. The
    /// enumerator is non-generic, so each item comes back as object and must be cast to the element
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C5702CD0-9B79-11D3-B654-00C04F79498E")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MSVidFeaturesClass : MSVidCtlLib.IMSVidFeatures, MSVidCtlLib.MSVidFeatures, System.Collections.IEnumerable {
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, which COM clients call to get an IEnumVARIANT.
        /// The custom marshaler named in the return attribute, loaded from the CustomMarshalers
        /// assembly by its strong name, wraps that IEnumVARIANT as a .NET IEnumerator. MoveNext and
        /// Current are then served from the COM enumerator. The Restricted and Hidden function
        /// flags keep this member out of scripting and browsing views.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted | System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Add passes the item as an in-only MSVidFeature interface pointer, so the collection
        /// holds a reference to the same COM object as the caller. DispId -553 must stay equal to
        /// the collection interface's ID so late-bound Add calls reach this method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-553)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.MSVidFeature pDB);
        
        /// <summary>
        /// Remove takes a plain object marshaled as a VARIANT (UnmanagedType.Struct), so the caller
        /// may pass any value COM can hold in a VARIANT. Which values select an item is decided by
        /// the collection object. A managed value that cannot be turned into a VARIANT fails during
        /// marshaling, before the COM call is made.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-555)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Remove([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object v);
    }
    
    /// <summary>
    /// A creatable COM class for file playback that is also a graph segment. ComSourceInterfaces
    /// names IMSVidFilePlaybackEvent as its outgoing event interface. That string is a list of
    /// interface names separated and ended by null characters, so the trailing \0\0 must stay.
    /// DispIds appear only on IsEqualDevice through Step; the members from GetClassID onward carry
    /// none.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("37B0353C-A4C8-11D2-B634-00C04F79498E")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("MSVidCtlLib.IMSVidFilePlaybackEvent\0\0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class MSVidFilePlaybackDeviceClass : MSVidCtlLib.IMSVidFilePlayback, MSVidCtlLib.MSVidFilePlaybackDevice, MSVidCtlLib.IMSVidFilePlaybackEvent_Event, MSVidCtlLib.IMSVidGraphSegment {
        
        [System.Runtime.InteropServices.DispIdAttribute(144)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsEqualDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidDevice Device);
        
        /// <summary>
        /// IsViewable takes v as a VARIANT by reference but marked [In]. The value is marshaled to
        /// the COM object, but changes the object makes are not copied back into the caller's
        /// variable. The answer comes back only as the bool return.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsViewable([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object v);
        
        /// <summary>
        /// View takes v in the same in-only way as IsViewable, so the caller's variable is
        /// unchanged after the call. The method returns nothing to managed code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void View([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object v);
        
        /// <summary>
        /// Run, Pause and Stop take no arguments. Their DispIds are 35, 36 and 37, while Step below
        /// uses 39, so the numbering is not a dense sequence. Each ID must be copied from the
        /// interface, never worked out from its neighbours.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Run();
        
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Pause();
        
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
        
        /// <summary>
        /// Step passes lStep by value as a 32-bit int marked [In]. The signs and range it accepts
        /// are decided by the COM object, not checked here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Step([System.Runtime.InteropServices.In()] int lStep);
        
        /// <summary>
        /// From GetClassID on, the members implement the graph-segment interface. They match those
        /// of the composition classes, except that Compose, Up and Down are absent, so this class
        /// cannot be linked to neighbours through these calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);
        
        /// <summary>
        /// EnumFilters behaves like the composition classes' version: the returned interface
        /// pointer becomes a wrapper, or null if the object supplies none.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnumFilters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IEnumFilters pNewEnum);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Build();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostStop();
        
        /// <summary>
        /// The two event parameters are passed by value, so OnEventNotify cannot report anything
        /// back through them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OnEventNotify(int lEventCode, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm1, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm2);
        
        /// <summary>
        /// Decompose is the last member of this class. Like the others, its call goes straight to
        /// the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Decompose();
    }
    
    /// <summary>
    /// A creatable COM class implementing IMSVidCompositionSegment under its own GUID. Its member
    /// list is identical to that of MSVidEncoderToStreamBufferSinkClass. On the managed side, these
    /// wrappers differ only in the class ID used at construction and in the second interface they
    /// name.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("CC23F537-18D4-4ECE-93BD-207A84726979")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MSVidFilePlaybackToAudioRendererClass : MSVidCtlLib.IMSVidCompositionSegment, MSVidCtlLib.MSVidFilePlaybackToAudioRenderer {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnumFilters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IEnumFilters pNewEnum);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Build();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OnEventNotify(int lEventCode, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm1, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm2);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Decompose();
        
        /// <summary>
        /// Compose here takes upstream first and downstream second, as in every composition wrapper
        /// in this namespace. Both are in-only interface pointers the object may keep.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Compose([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment upstream, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment downstream);
        
        /// <summary>
        /// Up assigns its out parameter on every successful return. Any value the caller's variable
        /// held before is discarded, even when the COM side returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Up([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment upstream);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Down([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment downstream);
    }
    
    /// <summary>
    /// Same shape as the audio-renderer wrapper above, but with its own GUID and the
    /// MSVidFilePlaybackToVideoRenderer interface. Creating it with `new` targets a different
    /// registered COM class.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B401C5EB-8457-427F-84EA-A4D2363364B0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MSVidFilePlaybackToVideoRendererClass : MSVidCtlLib.IMSVidCompositionSegment, MSVidCtlLib.MSVidFilePlaybackToVideoRenderer {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnumFilters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IEnumFilters pNewEnum);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Build();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostStop();
        
        /// <summary>
        /// As in the other wrappers, both event parameters are by-value 32-bit ints, and the event
        /// code is an ordinary int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OnEventNotify(int lEventCode, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm1, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm2);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Decompose();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Compose([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment upstream, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment downstream);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Up([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment upstream);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Down([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment downstream);
    }
    
    /// <summary>
    /// A creatable composition class with its own GUID. Like the other composition wrappers, it
    /// exposes Compose, Up and Down alongside the shared segment members, and it declares no
    /// DispIds.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2764BCE5-CC39-11D2-B639-00C04F79498E")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MSVidGenericCompositeClass : MSVidCtlLib.IMSVidCompositionSegment, MSVidCtlLib.MSVidGenericComposite {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnumFilters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IEnumFilters pNewEnum);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Build();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OnEventNotify(int lEventCode, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm1, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm2);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Decompose();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Compose([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment upstream, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidGraphSegment downstream);
        
        /// <summary>
        /// Up and Down here follow the same out-parameter rule as the other composition wrappers:
        /// the returned pointer is wrapped, and a null one arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Up([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment upstream);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Down([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IMSVidGraphSegment downstream);
    }
    
    /// <summary>
    /// A creatable COM class that is both a generic sink and a graph segment. ComSourceInterfaces
    /// names IMSVidDeviceEvent as its event source, using the same null-separated,
    /// double-null-ended string format. DefaultMember names Name for nameless late-bound access.
    /// Unlike the file playback wrapper, none of its members carries a DispId attribute.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("4A5869CF-929D-4040-AE03-FCAFC5B9CD42")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("MSVidCtlLib.IMSVidDeviceEvent\0\0")]
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class MSVidGenericSinkClass : MSVidCtlLib.IMSVidGenericSink, MSVidCtlLib.MSVidGenericSink, MSVidCtlLib.IMSVidDeviceEvent_Event, MSVidCtlLib.IMSVidGraphSegment {
        
        /// <summary>
        /// IsEqualDevice takes the other device as an in-only interface pointer and returns a bool,
        /// marshaled by default as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsEqualDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidDevice Device);
        
        /// <summary>
        /// SetSinkFilter passes bstrName as a BSTR. For the call, the marshaler allocates a BSTR
        /// copy of the managed string and frees it afterwards, so the COM object must not keep that
        /// pointer. A null string is passed as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetSinkFilter([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrName);
        
        /// <summary>
        /// GetClassID begins the graph-segment members, which here match those of
        /// MSVidFilePlaybackDeviceClass; Compose, Up and Down are absent again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetClassID(out System.Guid pClassID);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnumFilters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out MSVidCtlLib.IEnumFilters pNewEnum);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Build();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostRun();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PreStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PostStop();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void OnEventNotify(int lEventCode, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm1, [System.Runtime.InteropServices.ComAliasNameAttribute("MSVidCtlLib.LONG_PTR")] int lEventParm2);
        
        /// <summary>
        /// Decompose closes the sink's member list and, like the rest, has no managed logic.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Decompose();
    }
    
    /// <summary>
    /// A hidden, restricted but creatable class for an input device. DefaultMember names Name. It
    /// carries the IsEqualDevice, IsViewable and View trio with the same DispIds, 144, 21 and 22,
    /// as the file playback wrapper, so late-bound calls by those IDs reach the matching methods on
    /// either object.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("AC1972F2-138A-4CA3-90DA-AE51112EDA28")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FRestricted)]
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MSVidInputDeviceClass : MSVidCtlLib.IMSVidInputDevice, MSVidCtlLib.MSVidInputDevice {
        
        [System.Runtime.InteropServices.DispIdAttribute(144)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsEqualDevice([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.IMSVidDevice Device);
        
        /// <summary>
        /// v is a VARIANT passed by reference but in-only, so whatever the object does to it is not
        /// copied back to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsViewable([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object v);
        
        /// <summary>
        /// View follows the same in-only VARIANT rule as IsViewable just above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void View([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object v);
    }
    
    /// <summary>
    /// A collection wrapper for MSVidInputDevice items with the same enumerator, Add and Remove
    /// shape as MSVidFeaturesClass. foreach yields object items that must be cast to the element
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C5702CCC-9B79-11D3-B654-00C04F79498E")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class MSVidInputDevicesClass : MSVidCtlLib.IMSVidInputDevices, MSVidCtlLib.MSVidInputDevices, System.Collections.IEnumerable {
        
        /// <summary>
        /// The custom marshaler's type name is split into two string literals that the compiler
        /// joins into one constant. The attribute therefore receives the same text as the single
        /// literal in MSVidFeaturesClass, and the same marshaler is loaded. Any edit must keep the
        /// joined text exact, or the marshaler type fails to load at call time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, " +
            "Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted | System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Add passes the device as an in-only MSVidInputDevice interface pointer. Its DispId,
        /// -553, is the same as the one on the features collection's Add.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-553)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSVidCtlLib.MSVidInputDevice pDB);
        
        /// <summary>
        /// Remove takes any VARIANT-convertible object, as in the features collection. Which values
        /// match an item is up to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-555)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Remove([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object v);
    }
}
