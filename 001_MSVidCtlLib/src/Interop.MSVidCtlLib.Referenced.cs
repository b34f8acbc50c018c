// These declarations complete the interop assembly for compiling; they are not the host's type library.
// The other files of this library reference these types of the Windows video control (and of the tuner
// and filter-graph interfaces it uses) without declaring them. Each type here is written from those files
// and holds only the members their classes implement or call. The ComImport classes cannot change, so an
// interface one of them implements declares no member that class lacks. A coclass interface carries the
// IID of its default interface, the first interface its class lists. Every other GUID here is a plain new
// one made for this file, so these IIDs do not match a registered control.

namespace MSVidCtlLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Base of the device family. MSVidFeatureClass implements only IsEqualDevice, so that is its
    /// only member.
    /// </summary>
    [ComImport()]
    [Guid("5F442BE5-F3B6-4976-BC21-BCED5F09F57F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(144)]
        bool IsEqualDevice([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);
    }

    [ComImport()]
    [Guid("1C45922B-E483-46F8-8B83-BA5CE01FADF4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidInputDevice : IMSVidDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(21)]
        bool IsViewable([In, MarshalAs(UnmanagedType.Struct)] ref object v);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(22)]
        void View([In, MarshalAs(UnmanagedType.Struct)] ref object v);
    }

    [ComImport()]
    [Guid("19244C45-5D52-4384-8886-3B83ED38614B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidOutputDevice : IMSVidDevice
    {
    }

    /// <summary>
    /// IMSVidAnalogTuner declares its tuner members itself.
    /// </summary>
    [ComImport()]
    [Guid("013D1B0B-0B26-430C-93FF-60BFEA611EFA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidTuner : IMSVidInputDevice
    {
    }

    [ComImport()]
    [Guid("6EE9442A-2D33-459C-B680-2A066605C019")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidFeature : IMSVidDevice
    {
    }

    /// <summary>
    /// Transport controls of the file playback device. Nothing here sets the file to play.
    /// </summary>
    [ComImport()]
    [Guid("762D1D14-9B96-48B6-B9C5-0D51DF4B6F59")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidFilePlayback : IMSVidInputDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(35)]
        void Run();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(36)]
        void Pause();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(37)]
        void Stop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(39)]
        void Step([In] int lStep);
    }

    [ComImport()]
    [Guid("2D4484AD-B611-4615-A3CA-C9B6E2737D6F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidGenericSink : IMSVidOutputDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSinkFilter([MarshalAs(UnmanagedType.BStr)] string bstrName);
    }

    /// <summary>
    /// IUnknown-only segment interface. Compose, Up and Down are left to IMSVidCompositionSegment,
    /// because MSVidGenericSinkClass and MSVidFilePlaybackDeviceClass do not have them.
    /// </summary>
    [ComImport()]
    [Guid("43DCAD7F-F5C5-4735-923B-88448F62D565")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMSVidGraphSegment
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetClassID(out Guid pClassID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EnumFilters([MarshalAs(UnmanagedType.Interface)] out IEnumFilters pNewEnum);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Build();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PreRun();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PostRun();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PreStop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PostStop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnEventNotify(int lEventCode, [ComAliasName("MSVidCtlLib.LONG_PTR")] int lEventParm1,
                           [ComAliasName("MSVidCtlLib.LONG_PTR")] int lEventParm2);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Decompose();
    }

    /// <summary>
    /// Collections, in the pattern of IMSVidAudioRendererDevices.
    /// </summary>
    [ComImport()]
    [Guid("7E742BC1-ADCA-49B9-8FB8-D8A9B056278E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidFeatures : System.Collections.IEnumerable
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-553)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] MSVidFeature pDB);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-555)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object v);
    }

    [ComImport()]
    [Guid("1139A999-1958-48C5-A0E8-F5AEA8B7604C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMSVidInputDevices : System.Collections.IEnumerable
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-553)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] MSVidInputDevice pDB);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(-555)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object v);
    }

    /// <summary>
    /// Filter enumerator handed out by EnumFilters. Nothing here calls it.
    /// </summary>
    [ComImport()]
    [Guid("027887E1-EF9F-4717-BA49-57D031D95D23")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumFilters
    {
    }

    /// <summary>
    /// Tuner types of IMSVidAnalogTuner.Tune and .TuningSpace, declared in this namespace because
    /// that is where IMSVidAnalogTuner names them.
    /// </summary>
    [ComImport()]
    [Guid("FA5436D8-129B-44B8-8984-76587F3814DC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ITuneRequest
    {
    }

    [ComImport()]
    [Guid("DCF42638-1BBB-4D6D-9EC8-72E5DBADBABD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ITuningSpace
    {
    }

    /// <summary>
    /// Event interfaces. As in the other files, their members carry no DispId. The order of the
    /// members follows the order the sink helpers' handler fields give in reverse.
    /// </summary>
    [ComImport()]
    [Guid("C49E2485-D96E-46BD-9DE4-882E2C7046A0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidDeviceEvent
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StateChange([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice lpd, [In] int oldState, [In] int newState);
    }

    [ComImport()]
    [Guid("D7A952BC-7E2E-4924-B491-43FDABE68F0E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidOutputDeviceEvent : IMSVidDeviceEvent
    {
    }

    /// <summary>
    /// Empty: the source and tuner sink helpers built on it have no StateChange.
    /// </summary>
    [ComImport()]
    [Guid("9252D98B-727D-49E5-8099-B1450FF00B86")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidInputDeviceEvent
    {
    }

    [ComImport()]
    [Guid("785BC1C9-F2C3-41E1-9F64-982EC9391866")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidTunerEvent : IMSVidInputDeviceEvent
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TuneChanged([In, MarshalAs(UnmanagedType.Interface)] MSVidBDATunerDevice lpd);
    }

    [ComImport()]
    [Guid("89811684-1809-4E85-9BC3-8F1CC2A34871")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidFilePlaybackEvent : IMSVidPlaybackEvent
    {
    }

    [ComImport()]
    [Guid("BC9EB8A9-ACE4-419E-BF1A-F35C37161D97")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidStreamBufferSourceEvent : IMSVidFilePlaybackEvent
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CertificateFailure();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CertificateSuccess();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RatingsBlocked();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RatingsUnblocked();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RatingsChanged();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TimeHole([In] int streamOffset, [In] int size);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StaleDataRead();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ContentBecomingStale();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StaleFileDeleted();
    }

    [ComImport()]
    [Guid("42F8A181-D589-439F-99CB-B707CFEA1823")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    public interface IMSVidStreamBufferSourceEvent2 : IMSVidStreamBufferSourceEvent
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RateChange([In] double a, [In] double b);
    }

    /// <summary>
    /// Managed event views of the two classes' event sources. The classes declare no events, so
    /// these have none either.
    /// </summary>
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IMSVidFilePlaybackEvent_Event
    {
    }

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IMSVidDeviceEvent_Event
    {
    }

    /// <summary>
    /// Coclass interfaces. With CoClass, "new MSVidFilePlaybackDevice()" creates the class.
    /// </summary>
    [ComImport()]
    [Guid("1C15D483-911D-11D2-B632-00C04F79498E")]
    [CoClass(typeof(MSVidEncoderToStreamBufferSinkClass))]
    public interface MSVidEncoderToStreamBufferSink : IMSVidCompositionSegment
    {
    }

    [ComImport()]
    [Guid("6EE9442A-2D33-459C-B680-2A066605C019")]
    [CoClass(typeof(MSVidFeatureClass))]
    public interface MSVidFeature : IMSVidFeature
    {
    }

    [ComImport()]
    [Guid("7E742BC1-ADCA-49B9-8FB8-D8A9B056278E")]
    [CoClass(typeof(MSVidFeaturesClass))]
    public interface MSVidFeatures : IMSVidFeatures
    {
    }

    [ComImport()]
    [Guid("762D1D14-9B96-48B6-B9C5-0D51DF4B6F59")]
    [CoClass(typeof(MSVidFilePlaybackDeviceClass))]
    public interface MSVidFilePlaybackDevice : IMSVidFilePlayback, IMSVidFilePlaybackEvent_Event
    {
    }

    [ComImport()]
    [Guid("1C15D483-911D-11D2-B632-00C04F79498E")]
    [CoClass(typeof(MSVidFilePlaybackToAudioRendererClass))]
    public interface MSVidFilePlaybackToAudioRenderer : IMSVidCompositionSegment
    {
    }

    [ComImport()]
    [Guid("1C15D483-911D-11D2-B632-00C04F79498E")]
    [CoClass(typeof(MSVidFilePlaybackToVideoRendererClass))]
    public interface MSVidFilePlaybackToVideoRenderer : IMSVidCompositionSegment
    {
    }

    [ComImport()]
    [Guid("1C15D483-911D-11D2-B632-00C04F79498E")]
    [CoClass(typeof(MSVidGenericCompositeClass))]
    public interface MSVidGenericComposite : IMSVidCompositionSegment
    {
    }

    [ComImport()]
    [Guid("2D4484AD-B611-4615-A3CA-C9B6E2737D6F")]
    [CoClass(typeof(MSVidGenericSinkClass))]
    public interface MSVidGenericSink : IMSVidGenericSink, IMSVidDeviceEvent_Event
    {
    }

    [ComImport()]
    [Guid("1C45922B-E483-46F8-8B83-BA5CE01FADF4")]
    [CoClass(typeof(MSVidInputDeviceClass))]
    public interface MSVidInputDevice : IMSVidInputDevice
    {
    }

    [ComImport()]
    [Guid("1139A999-1958-48C5-A0E8-F5AEA8B7604C")]
    [CoClass(typeof(MSVidInputDevicesClass))]
    public interface MSVidInputDevices : IMSVidInputDevices
    {
    }

    /// <summary>
    /// Coclass interfaces whose classes are not in this library, so they carry no CoClass. Only
    /// MSVidAudioRenderer has its default interface in these files.
    /// </summary>
    [ComImport()]
    [Guid("37B0353F-A4C8-11D2-B634-00C04F79498E")]
    public interface MSVidAudioRenderer : IMSVidAudioRenderer
    {
    }

    [ComImport()]
    [Guid("90234136-D683-4726-B331-2981B798A6E8")]
    public interface MSVidBDATunerDevice
    {
    }

    [ComImport()]
    [Guid("53818709-F1DE-49A5-83FF-280F4A4E3EEA")]
    public interface MSVidVideoPlaybackDevice
    {
    }

    [ComImport()]
    [Guid("20A74F82-C60F-4C53-AD23-451C654DD012")]
    public interface MSVidStreamBufferRecordingControl
    {
    }

    /// <summary>
    /// Type of IMSVidClosedCaptioning2.Service. It crosses as its underlying int; no code here
    /// names a value, so none is declared.
    /// </summary>
    public enum MSVidCCService
    {
    }

    /// <summary>
    /// Window handle of IMSVidRect.set_HWnd. No code here builds one, so it declares no fields.
    /// </summary>
    public struct _RemotableHandle
    {
    }

    // Handler delegates named by the sink helpers' fields, with the signatures their calls use.
    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent_WriteFailureEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent_CertificateSuccessEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent_CertificateFailureEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent_WriteFailureEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent_CertificateSuccessEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent_CertificateFailureEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidDeviceEvent_StateChangeEventHandler_4([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice lpd, [In] int oldState, [In] int newState);

    [ComVisible(false)]
    public delegate void IMSVidDeviceEvent_StateChangeEventHandler_5([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice lpd, [In] int oldState, [In] int newState);

    [ComVisible(false)]
    public delegate void IMSVidTunerEvent_TuneChangedEventHandler_2([In, MarshalAs(UnmanagedType.Interface)] MSVidBDATunerDevice lpd);

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_StaleFileDeletedEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_ContentBecomingStaleEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_StaleDataReadEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_TimeHoleEventHandler([In] int streamOffset, [In] int size);

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_RatingsChangedEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_RatingsUnblockedEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_RatingsBlockedEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_CertificateSuccessEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_CertificateFailureEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_StaleFileDeletedEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_ContentBecomingStaleEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_StaleDataReadEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_TimeHoleEventHandler_2([In] int streamOffset, [In] int size);

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_RatingsChangedEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_RatingsUnblockedEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_RatingsBlockedEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_CertificateSuccessEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent_CertificateFailureEventHandler_2();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSourceEvent2_RateChangeEventHandler([In] double a, [In] double b);
}
