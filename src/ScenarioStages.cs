/// <summary>
/// Messenger event names of the scenario stages.
/// </summary>
public static class ScenarioStages
{
    /// <summary>
    /// The scenario has ended.
    /// </summary>
    public static class Stage_End
    {
        public const string EventName = "sc_stageEnd";
    }
}
