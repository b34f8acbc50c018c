/*
 * Builds each MSVidCtlLib sink helper, sets its m_*Delegate fields to delegates that write into
 * one shared list, and calls the event methods directly. The recorded list is then compared with
 * what was sent, which checks the order of the calls, each argument value (including negative and
 * extreme ones) and that the same device instance arrives. The last test sets no delegates and
 * calls every event, and it passes when none of them throws.
 */
using System.Collections;
using MSVidCtlLib;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// The event sink helpers of MSVidCtlLib: each event goes, with its arguments unchanged, to the
	/// delegate set for it, and an event with no delegate set is dropped.
	/// </summary>
	[TestFixture]
	public class MSVidCtlLibTests
	{
		/// <summary>
		/// A managed device for the events to carry; the tests only check that it arrives as sent.
		/// </summary>
		class Device : IMSVidDevice, MSVidVideoPlaybackDevice, MSVidBDATunerDevice
		{
			/// <summary>
			/// Compares by reference, so a device equals only itself.
			/// </summary>
			public bool IsEqualDevice(IMSVidDevice other)
			{
				return other == this;
			}
		}

		/// <summary>
		/// SetUp makes both of these fresh for every test, so nothing recorded carries over from
		/// one test to the next.
		/// </summary>
		Device device;
		ArrayList got;

		[SetUp]
		public void SetUp()
		{
			device = new Device();
			got = new ArrayList();
		}

		[Test]
		public void StreamBufferSinkEventHelperHandsOnEachEvent()
		{
			IMSVidStreamBufferSinkEvent_SinkHelper sink = new IMSVidStreamBufferSinkEvent_SinkHelper();
			// Each parameterless delegate records its own event name, so the list keeps the order
			// in which the events were raised.
			sink.m_WriteFailureDelegate = delegate { got.Add("WriteFailure"); };
			sink.m_CertificateSuccessDelegate = delegate { got.Add("CertificateSuccess"); };
			sink.m_CertificateFailureDelegate = delegate { got.Add("CertificateFailure"); };
			// The device and both states are added as separate entries, so each value is compared
			// on its own.
			sink.m_StateChangeDelegate = delegate(IMSVidDevice d, int oldState, int newState) { got.Add(d); got.Add(oldState); got.Add(newState); };

			sink.WriteFailure();
			sink.CertificateSuccess();
			sink.CertificateFailure();
			// -1 and int.MaxValue check that the states pass through unchanged.
			sink.StateChange(device, -1, int.MaxValue);

			// The arrays are compared element by element, and the device is compared only by
			// Equals; the next line checks that it is the same instance.
			Assert.AreEqual(new object[] { "WriteFailure", "CertificateSuccess", "CertificateFailure", device, -1, int.MaxValue }, got.ToArray());
			// Three names come before the device, so it is at index 3.
			Assert.AreSame(device, got[3]);
		}

		[Test]
		public void StreamBufferSinkEvent2HelperHandsOnEachEvent()
		{
			IMSVidStreamBufferSinkEvent2_SinkHelper sink = new IMSVidStreamBufferSinkEvent2_SinkHelper();
			sink.m_EncryptionOffDelegate = delegate { got.Add("EncryptionOff"); };
			sink.m_EncryptionOnDelegate = delegate { got.Add("EncryptionOn"); };
			sink.m_WriteFailureDelegate = delegate { got.Add("WriteFailure"); };
			sink.m_CertificateSuccessDelegate = delegate { got.Add("CertificateSuccess"); };
			sink.m_CertificateFailureDelegate = delegate { got.Add("CertificateFailure"); };
			sink.m_StateChangeDelegate = delegate(IMSVidDevice d, int oldState, int newState) { got.Add(d); got.Add(oldState); got.Add(newState); };

			sink.EncryptionOff();
			sink.EncryptionOn();
			sink.WriteFailure();
			sink.CertificateSuccess();
			sink.CertificateFailure();
			sink.StateChange(device, 7, int.MinValue);

			Assert.AreEqual(new object[] { "EncryptionOff", "EncryptionOn", "WriteFailure", "CertificateSuccess", "CertificateFailure", device, 7, int.MinValue }, got.ToArray());
			// Five names come before the device, so it is at index 5.
			Assert.AreSame(device, got[5]);
		}

		[Test]
		public void StreamBufferSourceEventHelperHandsOnEachEvent()
		{
			IMSVidStreamBufferSourceEvent_SinkHelper sink = new IMSVidStreamBufferSourceEvent_SinkHelper();
			sink.m_StaleFileDeletedDelegate = delegate { got.Add("StaleFileDeleted"); };
			sink.m_ContentBecomingStaleDelegate = delegate { got.Add("ContentBecomingStale"); };
			sink.m_StaleDataReadDelegate = delegate { got.Add("StaleDataRead"); };
			// TimeHole adds two entries, so every later index moves by two.
			sink.m_TimeHoleDelegate = delegate(int offset, int size) { got.Add(offset); got.Add(size); };
			sink.m_RatingsChangedDelegate = delegate { got.Add("RatingsChanged"); };
			sink.m_RatingsUnblockedDelegate = delegate { got.Add("RatingsUnblocked"); };
			sink.m_RatingsBlockedDelegate = delegate { got.Add("RatingsBlocked"); };
			sink.m_CertificateSuccessDelegate = delegate { got.Add("CertificateSuccess"); };
			sink.m_CertificateFailureDelegate = delegate { got.Add("CertificateFailure"); };
			sink.m_EndOfMediaDelegate = delegate(MSVidVideoPlaybackDevice d) { got.Add(d); };

			sink.StaleFileDeleted();
			sink.ContentBecomingStale();
			sink.StaleDataRead();
			// A negative offset checks that it passes through unchanged.
			sink.TimeHole(-3, 40000);
			sink.RatingsChanged();
			sink.RatingsUnblocked();
			sink.RatingsBlocked();
			sink.CertificateSuccess();
			sink.CertificateFailure();
			sink.EndOfMedia(device);

			Assert.AreEqual(new object[] { "StaleFileDeleted", "ContentBecomingStale", "StaleDataRead", -3, 40000, "RatingsChanged",
				"RatingsUnblocked", "RatingsBlocked", "CertificateSuccess", "CertificateFailure", device }, got.ToArray());
			// 3 names, 2 TimeHole ints and 5 more names come first, so the device is at index 10.
			Assert.AreSame(device, got[10]);
		}

		[Test]
		public void StreamBufferSourceEvent2HelperHandsOnEachEvent()
		{
			IMSVidStreamBufferSourceEvent2_SinkHelper sink = new IMSVidStreamBufferSourceEvent2_SinkHelper();
			// RateChange adds both doubles in argument order, ahead of everything else.
			sink.m_RateChangeDelegate = delegate(double a, double b) { got.Add(a); got.Add(b); };
			sink.m_StaleFileDeletedDelegate = delegate { got.Add("StaleFileDeleted"); };
			sink.m_ContentBecomingStaleDelegate = delegate { got.Add("ContentBecomingStale"); };
			sink.m_StaleDataReadDelegate = delegate { got.Add("StaleDataRead"); };
			sink.m_TimeHoleDelegate = delegate(int offset, int size) { got.Add(offset); got.Add(size); };
			sink.m_RatingsChangedDelegate = delegate { got.Add("RatingsChanged"); };
			sink.m_RatingsUnblockedDelegate = delegate { got.Add("RatingsUnblocked"); };
			sink.m_RatingsBlockedDelegate = delegate { got.Add("RatingsBlocked"); };
			sink.m_CertificateSuccessDelegate = delegate { got.Add("CertificateSuccess"); };
			sink.m_CertificateFailureDelegate = delegate { got.Add("CertificateFailure"); };
			sink.m_EndOfMediaDelegate = delegate(MSVidVideoPlaybackDevice d) { got.Add(d); };

			// 2.5 and -0.125 are exact in binary, so exact equality holds after boxing.
			sink.RateChange(2.5, -0.125);
			sink.StaleFileDeleted();
			sink.ContentBecomingStale();
			sink.StaleDataRead();
			sink.TimeHole(0, -9);
			sink.RatingsChanged();
			sink.RatingsUnblocked();
			sink.RatingsBlocked();
			sink.CertificateSuccess();
			sink.CertificateFailure();
			sink.EndOfMedia(device);

			Assert.AreEqual(new object[] { 2.5, -0.125, "StaleFileDeleted", "ContentBecomingStale", "StaleDataRead", 0, -9, "RatingsChanged",
				"RatingsUnblocked", "RatingsBlocked", "CertificateSuccess", "CertificateFailure", device }, got.ToArray());
			// 2 doubles, 3 names, 2 ints and 5 names come first, so the device is at index 12.
			Assert.AreSame(device, got[12]);
		}

		[Test]
		public void TunerEventHelperHandsOnTuneChanged()
		{
			IMSVidTunerEvent_SinkHelper sink = new IMSVidTunerEvent_SinkHelper();
			sink.m_TuneChangedDelegate = delegate(MSVidBDATunerDevice d) { got.Add(d); };

			sink.TuneChanged(device);

			// Exactly one entry shows TuneChanged calls its delegate once.
			Assert.AreEqual(1, got.Count);
			Assert.AreSame(device, got[0]);
		}

		/// <summary>
		/// No delegate is set on any helper, so every event is dropped without an exception.
		/// </summary>
		[Test]
		public void EventWithNoDelegateIsDropped()
		{
			// Each helper is new, with every delegate left unset.
			IMSVidStreamBufferSinkEvent_SinkHelper sink = new IMSVidStreamBufferSinkEvent_SinkHelper();
			sink.WriteFailure();
			sink.CertificateSuccess();
			sink.CertificateFailure();
			sink.StateChange(device, 1, 2);

			IMSVidStreamBufferSinkEvent2_SinkHelper sink2 = new IMSVidStreamBufferSinkEvent2_SinkHelper();
			sink2.EncryptionOff();
			sink2.EncryptionOn();
			sink2.WriteFailure();
			sink2.CertificateSuccess();
			sink2.CertificateFailure();
			sink2.StateChange(device, 1, 2);

			IMSVidStreamBufferSourceEvent_SinkHelper source = new IMSVidStreamBufferSourceEvent_SinkHelper();
			source.StaleFileDeleted();
			source.ContentBecomingStale();
			source.StaleDataRead();
			source.TimeHole(1, 2);
			source.RatingsChanged();
			source.RatingsUnblocked();
			source.RatingsBlocked();
			source.CertificateSuccess();
			source.CertificateFailure();
			source.EndOfMedia(device);

			IMSVidStreamBufferSourceEvent2_SinkHelper source2 = new IMSVidStreamBufferSourceEvent2_SinkHelper();
			source2.RateChange(1.0, 2.0);
			source2.StaleFileDeleted();
			source2.ContentBecomingStale();
			source2.StaleDataRead();
			source2.TimeHole(1, 2);
			source2.RatingsChanged();
			source2.RatingsUnblocked();
			source2.RatingsBlocked();
			source2.CertificateSuccess();
			source2.CertificateFailure();
			source2.EndOfMedia(device);

			// The tuner helper is checked the same way, on a single call.
			new IMSVidTunerEvent_SinkHelper().TuneChanged(device);
		}
	}
}
