// Stand-in for the host app's audio-delay test (the "TestAudioDelayPanel" measures the device's
// recording delay): no device is behind it. The app hands it a one-shot callback; the host raises it
// with the measured delays when a test ends, which here only a test's own call does.
using System;

public class AudioDelayTest
{
    /// <summary>Raised with (output delay, input delay) in seconds when a delay test ends.</summary>
    public static Action<float, float> delayTimeCallback;
}
