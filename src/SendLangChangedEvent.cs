/// <summary>
/// The Messenger event sent when the UI language changes.
/// </summary>
public static class SendLangChangedEvent
{
    public const string langChangedMsg = "mg_langChanged";
}
