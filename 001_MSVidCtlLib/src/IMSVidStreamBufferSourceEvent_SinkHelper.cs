/*
 * Relays each call on IMSVidStreamBufferSourceEvent to the delegate in the matching public field
 * and passes the arguments through unchanged. When that field is null the call is silently
 * dropped. The ten delegate fields are independent, so a caller can subscribe to any subset, and
 * one unassigned field never affects the others. The fields are public, so the instance's holder
 * wires them up directly.
 */
namespace MSVidCtlLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Without a generated class interface, COM callers see only IMSVidStreamBufferSourceEvent on
    /// this object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IMSVidStreamBufferSourceEvent_SinkHelper : IMSVidStreamBufferSourceEvent
    {
        /// <summary>
        /// Only the constructor sets this, to zero; no method in this class reads or changes it
        /// afterwards.
        /// </summary>
        public int m_dwCookie;
        public IMSVidStreamBufferSourceEvent_StaleFileDeletedEventHandler m_StaleFileDeletedDelegate;
        public IMSVidStreamBufferSourceEvent_ContentBecomingStaleEventHandler m_ContentBecomingStaleDelegate;
        public IMSVidStreamBufferSourceEvent_StaleDataReadEventHandler m_StaleDataReadDelegate;
        public IMSVidStreamBufferSourceEvent_TimeHoleEventHandler m_TimeHoleDelegate;
        public IMSVidStreamBufferSourceEvent_RatingsChangedEventHandler m_RatingsChangedDelegate;
        public IMSVidStreamBufferSourceEvent_RatingsUnblockedEventHandler m_RatingsUnblockedDelegate;
        public IMSVidStreamBufferSourceEvent_RatingsBlockedEventHandler m_RatingsBlockedDelegate;
        public IMSVidStreamBufferSourceEvent_CertificateSuccessEventHandler m_CertificateSuccessDelegate;
        public IMSVidStreamBufferSourceEvent_CertificateFailureEventHandler m_CertificateFailureDelegate;
        public IMSVidPlaybackEvent_EndOfMediaEventHandler_3 m_EndOfMediaDelegate;

        /// <summary>
        /// Internal constructor, so only this assembly creates instances; all ten delegates start
        /// null, so nothing fires until one is assigned.
        /// </summary>
        internal IMSVidStreamBufferSourceEvent_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_StaleFileDeletedDelegate = null;
            this.m_ContentBecomingStaleDelegate = null;
            this.m_StaleDataReadDelegate = null;
            this.m_TimeHoleDelegate = null;
            this.m_RatingsChangedDelegate = null;
            this.m_RatingsUnblockedDelegate = null;
            this.m_RatingsBlockedDelegate = null;
            this.m_CertificateSuccessDelegate = null;
            this.m_CertificateFailureDelegate = null;
            this.m_EndOfMediaDelegate = null;
        }

        /// <summary>
        /// The parameterless callbacks below all follow this pattern: check the field, then invoke
        /// it with no arguments.
        /// </summary>
        public void CertificateFailure()
        {
            if (this.m_CertificateFailureDelegate != null)
            {
                this.m_CertificateFailureDelegate();
            }
        }

        public void CertificateSuccess()
        {
            if (this.m_CertificateSuccessDelegate != null)
            {
                this.m_CertificateSuccessDelegate();
            }
        }

        public void ContentBecomingStale()
        {
            if (this.m_ContentBecomingStaleDelegate != null)
            {
                this.m_ContentBecomingStaleDelegate();
            }
        }

        /// <summary>
        /// The playback device is handed to the delegate as received; it is not checked for null
        /// here.
        /// </summary>
        public void EndOfMedia(MSVidVideoPlaybackDevice device)
        {
            if (this.m_EndOfMediaDelegate != null)
            {
                this.m_EndOfMediaDelegate(device);
            }
        }

        public void RatingsBlocked()
        {
            if (this.m_RatingsBlockedDelegate != null)
            {
                this.m_RatingsBlockedDelegate();
            }
        }

        public void RatingsChanged()
        {
            if (this.m_RatingsChangedDelegate != null)
            {
                this.m_RatingsChangedDelegate();
            }
        }

        public void RatingsUnblocked()
        {
            if (this.m_RatingsUnblockedDelegate != null)
            {
                this.m_RatingsUnblockedDelegate();
            }
        }

        public void StaleDataRead()
        {
            if (this.m_StaleDataReadDelegate != null)
            {
                this.m_StaleDataReadDelegate();
            }
        }

        public void StaleFileDeleted()
        {
            if (this.m_StaleFileDeletedDelegate != null)
            {
                this.m_StaleFileDeletedDelegate();
            }
        }

        /// <summary>
        /// The stream offset and size go through unchanged, so the delegate gets exactly the two
        /// integers the caller supplied, for example 4096 and 512.
        /// </summary>
        public void TimeHole(int streamOffset, int size)
        {
            if (this.m_TimeHoleDelegate != null)
            {
                this.m_TimeHoleDelegate(streamOffset, size);
            }
        }
    }
}
