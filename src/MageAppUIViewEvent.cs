/// <summary>
/// События по созданию и запуску вью
/// </summary>
[System.Serializable]
public enum MageAppUIViewEvent
{
	/// <summary>
	/// The numbers do not follow the order of events. Create is 2, while the before and cancel
	/// events are 5 and 6.
	/// </summary>
	None = 0,
	LangUI = 1, // Событие по смене языка в UI
	BeforeCreateUIView = 5, // Событие появляется при создании UI View перед окончанием. Если не дать добро - UIView не создастся
	CancelCreateUIView = 6, // Закончить процесс создания UIView - данное событие получает только тот код, который располагается после установки MageAppUIViewBase.KeepCreatingUIView = false
	CreateUIView = 2, // Событие появляется при создании UI View === синоним к событию BeforeCreateuiView
	ShowUIView = 3, // Событие по появлению UI View
	CloseUIView = 4, // Событие по закрытию UI View

	AfterCloseUIView = 7 // Событие после закрытия UI View - момент - MageAppUIViewBase.Clear
}
