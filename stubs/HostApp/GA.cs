// Stand-in for the host app's analytics service (page views and events): nothing is sent; each call is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
    /// <summary>The calls made, in order: "PageBegin:name", "PageEnd:name", "Event:id".</summary>
    public static readonly List<string> records = new List<string>();

    public static void PageBegin(string page)
    {
        Record("PageBegin:" + page);
    }

    public static void PageEnd(string page)
    {
        Record("PageEnd:" + page);
    }

    public static void Event(string eventId)
    {
        Record("Event:" + eventId);
    }

    private static void Record(string record)
    {
        records.Add(record);
        Debug.Log("GA " + record);
    }
}
