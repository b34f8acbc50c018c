/*
 * Event sink objects that receive video-control events through the event interfaces they implement
 * and pass each one on to a delegate stored in a public field. Each interface method checks its
 * delegate and, if one is set, calls it with the same arguments; otherwise the event is dropped
 * silently. Outside code assigns the delegates after construction, and may keep a value in
 * m_dwCookie.
 */
namespace MSVidCtlLib
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// With no class interface generated, COM reaches this object only through the event interface
	/// it implements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IMSVidStreamBufferSinkEvent2_SinkHelper : IMSVidStreamBufferSinkEvent2
	{
		/// <summary>
		/// Starts at 0; the shown code never reads or changes it.
		/// </summary>
		public int m_dwCookie;

		public IMSVidStreamBufferSinkEvent2_EncryptionOffEventHandler m_EncryptionOffDelegate;
		public IMSVidStreamBufferSinkEvent2_EncryptionOnEventHandler m_EncryptionOnDelegate;
		public IMSVidStreamBufferSinkEvent_WriteFailureEventHandler m_WriteFailureDelegate;
		public IMSVidStreamBufferSinkEvent_CertificateSuccessEventHandler m_CertificateSuccessDelegate;
		public IMSVidStreamBufferSinkEvent_CertificateFailureEventHandler m_CertificateFailureDelegate;
		public IMSVidDeviceEvent_StateChangeEventHandler_4 m_StateChangeDelegate;

		/// <summary>
		/// Internal, so only code in this assembly can create a sink; every event is ignored until
		/// a handler is assigned.
		/// </summary>
		internal IMSVidStreamBufferSinkEvent2_SinkHelper()
		{
			m_dwCookie = 0;
			m_EncryptionOffDelegate = null;
			m_EncryptionOnDelegate = null;
			m_WriteFailureDelegate = null;
			m_CertificateSuccessDelegate = null;
			m_CertificateFailureDelegate = null;
			m_StateChangeDelegate = null;
		}

		public void EncryptionOff()
		{
			if (m_EncryptionOffDelegate != null) m_EncryptionOffDelegate();
		}

		public void EncryptionOn()
		{
			if (m_EncryptionOnDelegate != null) m_EncryptionOnDelegate();
		}

		public void WriteFailure()
		{
			if (m_WriteFailureDelegate != null) m_WriteFailureDelegate();
		}

		public void CertificateSuccess()
		{
			if (m_CertificateSuccessDelegate != null) m_CertificateSuccessDelegate();
		}

		public void CertificateFailure()
		{
			if (m_CertificateFailureDelegate != null) m_CertificateFailureDelegate();
		}

		/// <summary>
		/// The device and both state values are passed through unchanged.
		/// </summary>
		public void StateChange(IMSVidDevice device, int oldState, int newState)
		{
			if (m_StateChangeDelegate != null) m_StateChangeDelegate(device, oldState, newState);
		}
	}

	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IMSVidTunerEvent_SinkHelper : IMSVidTunerEvent
	{
		public int m_dwCookie;

		public IMSVidTunerEvent_TuneChangedEventHandler_2 m_TuneChangedDelegate;

		internal IMSVidTunerEvent_SinkHelper()
		{
			m_dwCookie = 0;
			m_TuneChangedDelegate = null;
		}

		public void TuneChanged(MSVidBDATunerDevice tuner)
		{
			if (m_TuneChangedDelegate != null) m_TuneChangedDelegate(tuner);
		}
	}
}
