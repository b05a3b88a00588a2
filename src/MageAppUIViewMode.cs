/// <summary>
/// Перечисление режимов вью
/// </summary>
[System.Serializable]
[System.Flags]
public enum MageAppUIViewMode
{
	/// <summary>
	/// Each value is a distinct bit, so modes can be combined with |. New modes need the next
	/// unused power of two.
	/// </summary>
	InfoView = 1,
	HelpView = 2,
	SettingsView = 4,
	CrossPromotionView = 8,
	ParentalGateView = 16,
	BuyFullVersionView = 32,
	FadingView = 64,
	ReviewView = 128,
	InfoWithInAppView = 256, //IAP InfoScreen
	InAppView = 512, //IAP MainScreen
	InAppActionView = 1024, //IAP ActionScreen
	SceneObjectView = 2048,  //Custom prefab
	PlayMakerView = 4096,  //PlayMaker prefab
	DummyView = 8192,  //Dummy for palyMaker show event
	AppLinksView = 16384,  //AppLinks prefab
}
