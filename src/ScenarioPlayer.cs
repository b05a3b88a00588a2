using System.Collections.Generic;

/// <summary>
/// Holds the scenario variables shared by every scene, by name.
/// </summary>
public static class ScenarioPlayer
{
    public static Dictionary<string, string> global_vars = new Dictionary<string, string>();
}
