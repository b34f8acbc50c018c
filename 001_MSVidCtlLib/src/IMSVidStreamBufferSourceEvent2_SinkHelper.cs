/*
 * Receives playback and stream-buffer source event callbacks through
 * IMSVidStreamBufferSourceEvent2 and passes each one on to a matching public delegate field. Each
 * callback method checks its own field and calls that delegate with the same arguments only when
 * it is set, so a callback with no handler does nothing. With ClassInterfaceType.None, COM sees
 * only the interfaces the class implements, not a generated class interface. The internal
 * constructor limits creation to this assembly.
 */
namespace MSVidCtlLib
{

	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// IMSVidStreamBufferSourceEvent2_SinkHelper.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IMSVidStreamBufferSourceEvent2_SinkHelper: IMSVidStreamBufferSourceEvent2
	{
		/// <summary>
		/// Each delegate field holds the handler for one callback. The fields are public, so
		/// callers assign or combine handlers directly, and null means that callback is ignored.
		/// </summary>
		public IMSVidStreamBufferSourceEvent2_RateChangeEventHandler m_RateChangeDelegate;

		public IMSVidStreamBufferSourceEvent_StaleFileDeletedEventHandler_2 m_StaleFileDeletedDelegate;

		public IMSVidStreamBufferSourceEvent_ContentBecomingStaleEventHandler_2 m_ContentBecomingStaleDelegate;

		public IMSVidStreamBufferSourceEvent_StaleDataReadEventHandler_2 m_StaleDataReadDelegate;

		public IMSVidStreamBufferSourceEvent_TimeHoleEventHandler_2 m_TimeHoleDelegate;

		public IMSVidStreamBufferSourceEvent_RatingsChangedEventHandler_2 m_RatingsChangedDelegate;

		public IMSVidStreamBufferSourceEvent_RatingsUnblockedEventHandler_2 m_RatingsUnblockedDelegate;

		public IMSVidStreamBufferSourceEvent_RatingsBlockedEventHandler_2 m_RatingsBlockedDelegate;

		public IMSVidStreamBufferSourceEvent_CertificateSuccessEventHandler_2 m_CertificateSuccessDelegate;

		public IMSVidStreamBufferSourceEvent_CertificateFailureEventHandler_2 m_CertificateFailureDelegate;

		public IMSVidPlaybackEvent_EndOfMediaEventHandler_4 m_EndOfMediaDelegate;

		/// <summary>
		/// The constructor sets this integer to zero, and no method in this class reads or changes
		/// it.
		/// </summary>
		public int m_dwCookie;

		public void RateChange( System.Double a, System.Double b )
		{
			// Both rate values reach the delegate unchanged and in the order they arrived.
			if(m_RateChangeDelegate != null)
				m_RateChangeDelegate( a, b );
		}

		public void StaleFileDeleted()
		{
			if(m_StaleFileDeletedDelegate != null)
				m_StaleFileDeletedDelegate( );
		}

		public void ContentBecomingStale()
		{
			if(m_ContentBecomingStaleDelegate != null)
				m_ContentBecomingStaleDelegate( );
		}

		public void StaleDataRead()
		{
			if(m_StaleDataReadDelegate != null)
				m_StaleDataReadDelegate( );
		}

		/// <summary>
		/// The offset and size are forwarded exactly as received, with no range check here.
		/// </summary>
		public void TimeHole( System.Int32 streamOffset, System.Int32 size )
		{
			if(m_TimeHoleDelegate != null)
				m_TimeHoleDelegate( streamOffset, size );
		}

		public void RatingsChanged()
		{
			if(m_RatingsChangedDelegate != null)
				m_RatingsChangedDelegate( );
		}

		public void RatingsUnblocked()
		{
			if(m_RatingsUnblockedDelegate != null)
				m_RatingsUnblockedDelegate( );
		}

		public void RatingsBlocked()
		{
			if(m_RatingsBlockedDelegate != null)
				m_RatingsBlockedDelegate( );
		}

		public void CertificateSuccess()
		{
			if(m_CertificateSuccessDelegate != null)
				m_CertificateSuccessDelegate( );
		}

		public void CertificateFailure()
		{
			if(m_CertificateFailureDelegate != null)
				m_CertificateFailureDelegate( );
		}

		/// <summary>
		/// The device object is handed to the delegate as it is, null included.
		/// </summary>
		public void EndOfMedia( MSVidVideoPlaybackDevice a )
		{
			if(m_EndOfMediaDelegate != null)
				m_EndOfMediaDelegate( a );
		}

		internal IMSVidStreamBufferSourceEvent2_SinkHelper()
		{
			// Every field starts cleared, so each callback does nothing until a delegate is
			// assigned.
			m_dwCookie = 0;
			m_RateChangeDelegate = null;
			m_StaleFileDeletedDelegate = null;
			m_ContentBecomingStaleDelegate = null;
			m_StaleDataReadDelegate = null;
			m_TimeHoleDelegate = null;
			m_RatingsChangedDelegate = null;
			m_RatingsUnblockedDelegate = null;
			m_RatingsBlockedDelegate = null;
			m_CertificateSuccessDelegate = null;
			m_CertificateFailureDelegate = null;
			m_EndOfMediaDelegate = null;
		}
	}
}
