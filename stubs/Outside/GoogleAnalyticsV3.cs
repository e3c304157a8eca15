// Stand-in for the Google Analytics v3 plug-in: nothing is sent anywhere; each session change and
// hit is printed.
using System;
using System.Collections.Generic;

public class GoogleAnalyticsV3 : UnityEngine.MonoBehaviour
{
    public void StartSession() { Console.WriteLine("(analytics) session start"); }

    public void StopSession() { Console.WriteLine("(analytics) session stop"); }

    public void LogEvent(EventHitBuilder builder) { Console.WriteLine("(analytics) event " + builder); }
}

public class EventHitBuilder
{
    private readonly List<string> _fields = new List<string>();

    public EventHitBuilder SetEventCategory(string eventCategory) { return Set("category", eventCategory); }
    public EventHitBuilder SetEventAction(string eventAction) { return Set("action", eventAction); }
    public EventHitBuilder SetEventLabel(string eventLabel) { return Set("label", eventLabel); }
    public EventHitBuilder SetEventValue(long eventValue) { return Set("value", eventValue.ToString()); }

    private EventHitBuilder Set(string field, string value)
    {
        _fields.Add(field + "=" + value);
        return this;
    }

    public override string ToString() { return string.Join(" ", _fields); }
}
