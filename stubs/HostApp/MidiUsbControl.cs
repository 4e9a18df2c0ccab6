// Stand-in for the host app's MIDI keyboard control (USB or Bluetooth): no device is connected unless a
// test connects one; key lights are only recorded, and notes arrive only when a test raises the callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MidiUsbControl : MonoBehaviour
{
    public class MidiNoteMessage
    {
        public int note;
    }

    private static MidiUsbControl s_instance;

    public Action<bool> onMidiDeviceChangedCallback;
    public Action<MidiNoteMessage> onMidiNoteOnCallback;
    public Action<MidiNoteMessage> onMidiNoteOffCallback;

    public bool isConnected;
    public bool isBle;

    /// <summary>The keys lit on the device (MIDI note numbers).</summary>
    public readonly HashSet<int> litKeys = new HashSet<int>();

    // The same object as UnitySingleton<MidiUsbControl>.Instance: whichever is asked first makes it.
    public static MidiUsbControl Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<MidiUsbControl>();
                if (s_instance == null)
                {
                    GameObject go = new GameObject("MidiUsbControl");
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<MidiUsbControl>();
                }
            }
            return s_instance;
        }
    }

    public bool IsConnectedDevice()
    {
        return isConnected;
    }

    public bool isBLEDevice()
    {
        return isConnected && isBle;
    }

    public void BrightLight(int note)
    {
        if (isConnected)
        {
            litKeys.Add(note);
        }
    }

    public void UnLightAllLight()
    {
        litKeys.Clear();
    }
}
