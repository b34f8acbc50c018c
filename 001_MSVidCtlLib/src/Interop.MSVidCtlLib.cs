#pragma warning disable 109

namespace MSVidCtlLib
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dual tuner interface. Declaration order fixes the vtable slot of each member for early-bound
    /// calls, so inserting or moving a member shifts every later slot. The DispIds (0, 1, 9, 23–29,
    /// 10, 14, 15, 4, 13, 144, 21, 22) only serve late-bound calls and need not be contiguous or
    /// sorted. DefaultMember names Name, which carries DispId 0.
    /// </summary>
    [ComImport()]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [Guid("1C15D47E-911D-11D2-B632-00C04F79498E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [DefaultMember("Name")]
    public interface IMSVidAnalogTuner : IMSVidTuner
    {
        /// <summary>
        /// DispId 0 is the default-value id, which matches the DefaultMember attribute, so a
        /// late-bound read of the object itself yields this string. The BSTR result is turned into
        /// a managed string.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returned as a raw int; nothing in this file gives meaning to its values.
        /// </summary>
        [DispId(1)]
        int Status
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            get;
        }

        [DispId(9)]
        bool Power
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(9)]
            get;
            // The In attribute on the setter's value marks it as flowing only into the COM object.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(9)]
            [param: In()]
            set;
        }

        [DispId(23)]
        string Category
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(23)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(24)]
        string ClassID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Guid form of Category. The restricted and hidden flags keep it out of type-library
        /// browsers and away from script callers, but managed code can still read it through this
        /// declaration.
        /// </summary>
        [DispId(25)]
        System.Guid _Category
        {
            [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(25)]
            get;
        }

        [DispId(26)]
        System.Guid _ClassID
        {
            [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(26)]
            get;
        }

        /// <summary>
        /// Because no PreserveSig is set, the COM HRESULT is hidden, and a failing result is thrown
        /// as an exception rather than returned as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(144)]
        bool IsEqualDevice([In(), MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);

        /// <summary>
        /// The object is marshalled as a VARIANT passed by reference; In limits copying to the
        /// inbound direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(21)]
        bool IsViewable([In(), MarshalAs(UnmanagedType.Struct)] ref object v);

        /// <summary>
        /// Takes the same VARIANT-by-reference argument as IsViewable, so a caller can test a value
        /// first and then pass that same variable here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(22)]
        void View([In(), MarshalAs(UnmanagedType.Struct)] ref object v);

        /// <summary>
        /// Read and written as an interface pointer. The setter hands the request object to the COM
        /// side rather than copying its fields.
        /// </summary>
        [DispId(27)]
        ITuneRequest Tune
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(27)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(27)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(28)]
        ITuningSpace TuningSpace
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(28)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // Only the setter of TuningSpace is restricted and hidden; the getter stays visible to
            // every caller.
            [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(28)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Channel is a plain int in both directions. This declaration sets no range, so any bounds
        /// checking happens on the COM side.
        /// </summary>
        [DispId(10)]
        int Channel
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(10)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(10)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Read-only. Units are not stated here, and the value comes back exactly as the COM object
        /// reports it.
        /// </summary>
        [DispId(14)]
        int VideoFrequency
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(14)]
            get;
        }

        [DispId(15)]
        int AudioFrequency
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(15)]
            get;
        }

        /// <summary>
        /// Settable int. No mapping from country to code is defined in this file.
        /// </summary>
        [DispId(4)]
        int CountryCode
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(4)]
            [param: In()]
            set;
        }

        /// <summary>
        /// SAP is a boolean switch with a getter and a setter.
        /// </summary>
        [DispId(29)]
        bool SAP
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(29)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(29)]
            [param: In()]
            set;
        }

        /// <summary>
        /// The bool result and the out value both come from the COM call. For example, bool ok =
        /// tuner.ChannelAvailable(5, out int strength) puts the availability in ok and the reported
        /// strength in strength.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(13)]
        bool ChannelAvailable([In()] int nChannel, out int SignalStrength);
    }

    /// <summary>
    /// Extending interface with its own GUID. It repeats four members of IMSVidAnalogTuner with the
    /// same DispIds (144, 21, 22, 13) and in the same relative order, and declares nothing new.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [Guid("37647BF7-3DDE-4cc8-A4DC-0D534D3D0037")]
    [DefaultMember("Name")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IMSVidAnalogTuner2 : IMSVidAnalogTuner
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(144)]
        bool IsEqualDevice([In(), MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(21)]
        bool IsViewable([In(), MarshalAs(UnmanagedType.Struct)] ref object v);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(22)]
        void View([In(), MarshalAs(UnmanagedType.Struct)] ref object v);

        /// <summary>
        /// Uses DispId 13, the same id as in the base declaration, so a late-bound call by that id
        /// reaches the same member under either interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(13)]
        bool ChannelAvailable([In()] int nChannel, out int SignalStrength);
    }

    /// <summary>
    /// Event sink interface marked FOleAutomation rather than FDual or FHidden. Its single method
    /// carries no DispId attribute.
    /// </summary>
    [ComImport()]
    [Guid("1C15D486-911D-11D2-B632-00C04F79498E")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidAnalogTunerEvent : IMSVidTunerEvent
    {
        /// <summary>
        /// The argument is typed as MSVidBDATunerDevice and marshalled as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TuneChanged([In(), MarshalAs(UnmanagedType.Interface)] MSVidBDATunerDevice lpd);
    }

    /// <summary>
    /// Declares only IsEqualDevice, yet it still names Name as its default member.
    /// </summary>
    [ComImport()]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [Guid("37B0353F-A4C8-11D2-B634-00C04F79498E")]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IMSVidAudioRenderer : IMSVidOutputDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(144)]
        bool IsEqualDevice([In(), MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);
    }

    /// <summary>
    /// Collection interface. Implementing IEnumerable lets managed code walk it with foreach, which
    /// goes through GetEnumerator below.
    /// </summary>
    [ComImport()]
    [Guid("C5702CD4-9B79-11D3-B654-00C04F79498E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IMSVidAudioRendererDevices : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard enumerator id. The EnumeratorToEnumVariantMarshaler wraps the
        /// COM IEnumVARIANT as a managed IEnumerator, so iteration works without manual
        /// marshalling.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Takes an MSVidAudioRenderer object passed as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-553)]
        void Add([In(), MarshalAs(UnmanagedType.Interface)] MSVidAudioRenderer pDB);

        /// <summary>
        /// The argument is marshalled as a VARIANT, so this declaration does not restrict whether
        /// callers pass an index or an item.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-555)]
        void Remove([In(), MarshalAs(UnmanagedType.Struct)] object v);
    }

    /// <summary>
    /// Event sink for the audio renderer. StateChange is its default member and carries no DispId
    /// attribute.
    /// </summary>
    [ComImport()]
    [Guid("37B03541-A4C8-11D2-B634-00C04F79498E")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FHidden)]
    [DefaultMember("StateChange")]
    public interface IMSVidAudioRendererEvent : IMSVidOutputDeviceEvent
    {
        /// <summary>
        /// Reports the device together with its old and new state as raw ints; this file gives
        /// those values no meaning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StateChange([In(), MarshalAs(UnmanagedType.Interface)] IMSVidDevice lpd, [In()] int oldState, [In()] int newState);
    }

    /// <summary>
    /// Dual feature interface. It repeats the device-style members with the same DispIds used by
    /// the tuner (0, 1, 9, 23–26, 144), then adds Enable at DispId 38 as its final vtable slot.
    /// </summary>
    [ComImport()]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [Guid("99652EA1-C1F7-414f-BB7B-1C967DE75983")]
    public interface IMSVidClosedCaptioning : IMSVidFeature
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1)]
        int Status
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            get;
        }

        [DispId(9)]
        bool Power
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(9)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(9)]
            [param: In()]
            set;
        }

        [DispId(23)]
        string Category
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(23)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(24)]
        string ClassID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(25)]
        System.Guid _Category
        {
            [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(25)]
            get;
        }

        [DispId(26)]
        System.Guid _ClassID
        {
            [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(26)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(144)]
        bool IsEqualDevice([In(), MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);

        /// <summary>
        /// Enable is a settable boolean, separate from Power, with its own DispId.
        /// </summary>
        [DispId(38)]
        bool Enable
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(38)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(38)]
            [param: In()]
            set;
        }
    }

    /// <summary>
    /// Extends IMSVidClosedCaptioning by repeating each base member in the same order with the same
    /// DispIds. It then appends Service at DispId 186, so the new member follows Enable in the
    /// vtable.
    /// </summary>
    [ComImport()]
    [Guid("E00CB864-A029-4310-9987-A873F5887D97")]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IMSVidClosedCaptioning2 : IMSVidClosedCaptioning
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1)]
        int Status
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(1)]
            get;
        }

        [DispId(9)]
        bool Power
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(9)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(9)]
            [param: In()]
            set;
        }

        [DispId(23)]
        string Category
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(23)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(24)]
        string ClassID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(25)]
        System.Guid _Category
        {
            [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(25)]
            get;
        }

        [DispId(26)]
        System.Guid _ClassID
        {
            [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(26)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(144)]
        bool IsEqualDevice([In(), MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);

        [DispId(38)]
        bool Enable
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(38)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(38)]
            [param: In()]
            set;
        }

        /// <summary>
        /// ComAliasName records the type-library name of the property type on the property, its
        /// getter and its setter, so tools can map the value back to MSVidCCService.
        /// </summary>
        [DispId(186)]
        [ComAliasName("MSVidCtlLib.MSVidCCService")]
        MSVidCCService Service
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(186)]
            [return: ComAliasName("MSVidCtlLib.MSVidCCService")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispId(186)]
            [param: In()]
            [param: ComAliasName("MSVidCtlLib.MSVidCCService")]
            set;
        }
    }

    /// <summary>
    /// Third version of the closed-captioning interface. It repeats only IsEqualDevice, again at
    /// DispId 144.
    /// </summary>
    [ComImport()]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [Guid("C8638E8A-7625-4C51-9366-2F40A9831FC0")]
    public interface IMSVidClosedCaptioning3 : IMSVidClosedCaptioning2
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(144)]
        bool IsEqualDevice([In(), MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);
    }

    /// <summary>
    /// IUnknown-only interface, so it has no IDispatch side and no DispIds. Each call is bound
    /// purely by vtable slot, which makes declaration order the whole contract.
    /// </summary>
    [ComImport()]
    [Guid("1C15D483-911D-11D2-B632-00C04F79498E")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMSVidCompositionSegment : IMSVidGraphSegment
    {
        /// <summary>
        /// The class id is returned through an out Guid.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetClassID(out Guid pClassID);

        /// <summary>
        /// Returns an IEnumFilters through an out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EnumFilters([MarshalAs(UnmanagedType.Interface)]
                         out IEnumFilters pNewEnum);

        /// <summary>
        /// Build, PreRun, PostRun, PreStop and PostStop take no arguments. Any failure shows up as
        /// an exception raised from the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Build();

        /// <summary>
        /// PreRun and PostRun form a pair around running, just as PreStop and PostStop do around
        /// stopping.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PreRun();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PostRun();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PreStop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PostStop();

        /// <summary>
        /// Receives an event code and two parameters whose alias is LONG_PTR but whose managed type
        /// is int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnEventNotify(int lEventCode, [ComAliasName("MSVidCtlLib.LONG_PTR")] int lEventParm1, 
                           [ComAliasName("MSVidCtlLib.LONG_PTR")] int lEventParm2);

        /// <summary>
        /// Decompose takes no arguments, and Compose below takes the two neighbours.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Decompose();

        /// <summary>
        /// Takes an upstream and a downstream segment, each marshalled as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Compose([In(), MarshalAs(UnmanagedType.Interface)] IMSVidGraphSegment upstream, [In(), MarshalAs(UnmanagedType.Interface)] IMSVidGraphSegment downstream);

        /// <summary>
        /// Up and Down each hand back a segment through an out interface parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Up([MarshalAs(UnmanagedType.Interface)] out IMSVidGraphSegment upstream);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Down([MarshalAs(UnmanagedType.Interface)] out IMSVidGraphSegment downstream);
    }
}
