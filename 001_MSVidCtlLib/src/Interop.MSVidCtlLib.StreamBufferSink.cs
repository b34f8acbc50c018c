#pragma warning disable CS1591

namespace MSVidCtlLib
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// Event interface raised by a playback device. Its single member extends the input-device
    /// event set inherited from the base interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation)]
    [Guid("37B0353B-A4C8-11D2-B634-00C04F79498E")]
    [ComImport()]
    public interface IMSVidPlaybackEvent : IMSVidInputDeviceEvent
    {
        /// <summary>
        /// The ended device is marshalled as a COM interface pointer and passed in only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EndOfMedia([In, MarshalAs(UnmanagedType.Interface)] MSVidVideoPlaybackDevice lpd);
    }

    /// <summary>
    /// These four delegates share one signature matching EndOfMedia. ComVisible(false) keeps them
    /// out of what COM clients see.
    /// </summary>
    [ComVisible(false)]
    public delegate void IMSVidPlaybackEvent_EndOfMediaEventHandler([In, MarshalAs(UnmanagedType.Interface)] MSVidVideoPlaybackDevice lpd);

    [ComVisible(false)]
    public delegate void IMSVidPlaybackEvent_EndOfMediaEventHandler_2([In, MarshalAs(UnmanagedType.Interface)] MSVidVideoPlaybackDevice lpd);

    [ComVisible(false)]
    public delegate void IMSVidPlaybackEvent_EndOfMediaEventHandler_3([In, MarshalAs(UnmanagedType.Interface)] MSVidVideoPlaybackDevice lpd);

    [ComVisible(false)]
    public delegate void IMSVidPlaybackEvent_EndOfMediaEventHandler_4([In, MarshalAs(UnmanagedType.Interface)] MSVidVideoPlaybackDevice lpd);

    /// <summary>
    /// ComConversionLoss records that part of the type library signature could not be expressed
    /// exactly in this managed form.
    /// </summary>
    [Guid("7F5000A6-A440-47CA-8ACC-C0E75531A2C2")]
    [ComConversionLoss]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IMSVidRect
    {
        /// <summary>
        /// The getter returns the window handle as a native-sized integer aliased to wireHWND.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: ComAliasName("MSVidCtlLib.wireHWND")]
        nint get_HWnd();

        /// <summary>
        /// The setter takes a _RemotableHandle structure by reference, not the nint the getter
        /// returns, so the two accessors are not symmetric.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_HWnd([In, ComAliasName("MSVidCtlLib.wireHWND")] ref _RemotableHandle HWndVal);

    }

    /// <summary>
    /// Dual interface: members can be reached through the vtable or by the DispId on each member.
    /// Its declaration order fixes its vtable slots, so reordering members would send calls to the
    /// wrong methods.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [Guid("159DBB45-CD1B-4DAB-83EA-5CB1F4F21D07")]
    [ComImport()]
    public interface IMSVidStreamBufferSink : IMSVidOutputDevice
    {
        /// <summary>
        /// Strings cross the boundary as BSTRs, which the marshaller converts to and from managed
        /// strings.
        /// </summary>
        [DispId(0)]
	    string Name {
		    [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	    }

        [DispId(1)]
	    int Status {
		    [DispId(1)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	    }

        /// <summary>
        /// Power is the only read-write property among the device properties here, and its value is
        /// passed in only.
        /// </summary>
        [DispId(9)]
	    bool Power {
		    [DispId(9)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	        [param: In]
            [DispId(9)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }

        [DispId(23)]
	    string Category {
		    [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(23)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	    }

        [DispId(24)]
	    string ClassID {
		    [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(24)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	    }

        /// <summary>
        /// Hidden, restricted Guid forms of Category and ClassID, which are exposed as BSTR strings
        /// through DispIds 23 and 24.
        /// </summary>
        [DispId(25)]
	    Guid _Category {
		    [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
            [DispId(25)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	    }

        [DispId(26)]
	    Guid _ClassID {
		    [TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FRestricted)]
            [DispId(26)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	    }

        /// <summary>
        /// Compares this device with another one passed as an IMSVidDevice interface pointer.
        /// </summary>
        [DispId(144)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsEqualDevice([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);

        /// <summary>
        /// C# indexer exposed under the name ContentRecorder with DispId 170. The index is a
        /// filename passed as a BSTR, and the result is a recording-control interface.
        /// </summary>
        [IndexerName("ContentRecorder")]
        [DispId(170)]
        MSVidStreamBufferRecordingControl this[[In, MarshalAs(UnmanagedType.BStr)] string pszFilename] {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(170)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Same filename-in, recording-control-out shape as the ContentRecorder indexer, but
        /// declared as a method with DispId 171.
        /// </summary>
        [DispId(171)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSVidStreamBufferRecordingControl get_ReferenceRecorder([In, MarshalAs(UnmanagedType.BStr)] string pszFilename);

        /// <summary>
        /// Read-write name property, passed as a BSTR in both directions.
        /// </summary>
        [DispId(168)]
	    string SinkName {
		    [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(168)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	        [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(168)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }

        [DispId(176)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void NameSetLock();

        /// <summary>
        /// Returned as a raw IUnknown, so callers get an untyped object that they must cast to a
        /// specific interface themselves.
        /// </summary>
        [DispId(181)]
	    object SBESink {
		    [return: MarshalAs(UnmanagedType.IUnknown)]
            [DispId(181)]
		    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
	    }

    }

    /// <summary>
    /// Repeats three base members with the same DispIds and adds UnlockProfile with DispId 198.
    /// Because these are dual interfaces, calls by DispId through either interface reach the same
    /// members.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [Guid("2CA9FC63-C131-4E5A-955A-544A47C67146")]
    [ComImport()]
    public interface IMSVidStreamBufferSink2 : IMSVidStreamBufferSink
    {
        [DispId(144)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsEqualDevice([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice Device);

        [DispId(171)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MSVidStreamBufferRecordingControl get_ReferenceRecorder([In, MarshalAs(UnmanagedType.BStr)] string pszFilename);

        [DispId(176)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void NameSetLock();

        [DispId(198)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnlockProfile();
    }

    /// <summary>
    /// Sink events. DefaultMemberAttribute names StateChange as the member used when a late-bound
    /// call gives no member name.
    /// </summary>
    [Guid("F798A36B-B05B-4BBE-9703-EAEA7D61CD51")]
    [DefaultMemberAttribute("StateChange")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FHidden)]
    [ComImport()]
    public interface IMSVidStreamBufferSinkEvent : IMSVidOutputDeviceEvent
    {
        /// <summary>
        /// The old and new states arrive as plain integers. Their meanings are defined by the COM
        /// source, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StateChange([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice lpd, [In] int oldState, [In] int newState);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CertificateFailure();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CertificateSuccess();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void WriteFailure();
    }

    /// <summary>
    /// Redeclares all four base event methods in the same order before adding the two encryption
    /// notifications. This keeps the first four vtable slots matching the base interface.
    /// </summary>
    [ComImport()]
    [DefaultMemberAttribute("StateChange")]
    [Guid("3D7A5166-72D7-484B-A06F-286187B80CA1")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FHidden)]
    public interface IMSVidStreamBufferSinkEvent2 : IMSVidStreamBufferSinkEvent
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StateChange([In, MarshalAs(UnmanagedType.Interface)] IMSVidDevice lpd, [In] int oldState, [In] int newState);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CertificateFailure();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CertificateSuccess();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void WriteFailure();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EncryptionOn();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EncryptionOff();
    }

    /// <summary>
    /// Parameterless delegates matching the EncryptionOff and EncryptionOn event methods, also
    /// hidden from COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent2_EncryptionOffEventHandler();

    [ComVisible(false)]
    public delegate void IMSVidStreamBufferSinkEvent2_EncryptionOnEventHandler();
}
