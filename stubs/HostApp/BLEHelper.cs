// Stand-in for the host app's Bluetooth guitar (fret lights, play button): no device is connected; the lights asked for are
// only recorded, and onDevicePlayButtonPressed fires only when a test raises it.
using System;
using System.Collections.Generic;

public class BLEHelper
{
    public static readonly BLEHelper instance = new BLEHelper();

    public Action onDevicePlayButtonPressed;

    /// <summary>The lit fret lights as (string, fret index).</summary>
    public readonly HashSet<KeyValuePair<int, int>> litLights = new HashSet<KeyValuePair<int, int>>();

    /// <summary>All lights on at once, as TurnAllLight(true) leaves them.</summary>
    public bool isAllLightOn;

    public void TurnAllLight(bool isOn)
    {
        litLights.Clear();
        isAllLightOn = isOn;
    }

    public void TurnOffAllLight()
    {
        TurnAllLight(false);
    }

    public void TurnOnLight(int stringNum, int index)
    {
        litLights.Add(new KeyValuePair<int, int>(stringNum, index));
    }
}
