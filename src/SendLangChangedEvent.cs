using HutongGames.PlayMaker;

/// <summary>
/// Sends the Messenger event of a UI language change (langChangedMsg) on enter, and finishes.
/// </summary>
public class SendLangChangedEvent : FsmStateAction
{
    public const string langChangedMsg = "mg_langChanged";

    public override void OnEnter()
    {
        Messenger.Broadcast(langChangedMsg);
        Finish();
    }
}
