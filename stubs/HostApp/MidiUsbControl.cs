// Stand-in for the host app's MIDI keyboard control (USB or Bluetooth): no device is connected unless a
// test connects one.
using System;

public class MidiUsbControl
{
    public static readonly MidiUsbControl Instance = new MidiUsbControl();

    public Action<bool> onMidiDeviceChangedCallback;

    public bool isConnected;
    public bool isBle;

    public bool IsConnectedDevice()
    {
        return isConnected;
    }

    public bool isBLEDevice()
    {
        return isConnected && isBle;
    }
}
