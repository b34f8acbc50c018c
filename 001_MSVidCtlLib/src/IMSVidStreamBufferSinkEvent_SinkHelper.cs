/*
 * Relays each call on IMSVidStreamBufferSinkEvent to the delegate held in the matching public
 * field, passing the arguments unchanged. When that field is null the call returns without doing
 * anything. The fields are public, so whoever holds the instance sets or clears them directly.
 */
namespace MSVidCtlLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM callers reach the
    /// helper only through IMSVidStreamBufferSinkEvent.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IMSVidStreamBufferSinkEvent_SinkHelper : IMSVidStreamBufferSinkEvent
    {
        public int m_dwCookie;
        public IMSVidStreamBufferSinkEvent_WriteFailureEventHandler_2 m_WriteFailureDelegate;
        public IMSVidStreamBufferSinkEvent_CertificateSuccessEventHandler_2 m_CertificateSuccessDelegate;
        public IMSVidStreamBufferSinkEvent_CertificateFailureEventHandler_2 m_CertificateFailureDelegate;
        public IMSVidDeviceEvent_StateChangeEventHandler_5 m_StateChangeDelegate;

        /// <summary>
        /// Internal, so only this assembly can create the helper; every callback stays a no-op
        /// until a delegate is assigned.
        /// </summary>
        internal IMSVidStreamBufferSinkEvent_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_WriteFailureDelegate = null;
            this.m_CertificateSuccessDelegate = null;
            this.m_CertificateFailureDelegate = null;
            this.m_StateChangeDelegate = null;
        }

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

        /// <summary>
        /// The device and both state integers go through unchecked, so any range rules belong to
        /// the handler.
        /// </summary>
        public void StateChange(IMSVidDevice device, int oldState, int newState)
        {
            if (this.m_StateChangeDelegate != null)
            {
                this.m_StateChangeDelegate(device, oldState, newState);
            }
        }

        public void WriteFailure()
        {
            if (this.m_WriteFailureDelegate != null)
            {
                this.m_WriteFailureDelegate();
            }
        }
    }
}
