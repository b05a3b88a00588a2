// Stand-in for the analytics service: events are recorded, nothing is sent.
using System.Collections.Generic;

/// <summary>
/// Records the name of every event the game tracks.
/// </summary>
public class AnalyticsService : GlobalSingletonBehaviour<AnalyticsService>
{
    public List<string> TrackedEvents = new List<string>();

    public void TrackEvent(string eventName, Dictionary<string, object> parameters)
    {
        TrackedEvents.Add(eventName);
    }
}
