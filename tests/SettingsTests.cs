/*
 * Checks the settings singletons against the asset files copied beside the test binaries. It
 * covers the app identity and UI values read from AppSettings, the blank settings used when that
 * asset is absent, and the PrjSettings debug actions that delete cross-promotion files from
 * persistent storage. The missing-asset test clears the cached static instance both before and
 * after its check, so the next access reloads and other tests keep seeing the real asset.
 */
using System;
using System.IO;
using System.Reflection;
using MTK.Services.CrossPromotion;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings assets loaded from Resources, what the classes derive from them, and the
/// blank fallback.
/// </summary>
public class SettingsTests : HostTest
{
	[Fact]
	public void AppSettings_LoadsAssetAndDerivesIdentity()
	{
		AppSettings.AppInformation info = AppSettings.instance.appInfo;
		Assert.Equal(MageAppType.free, info.activeAppType);
		Assert.Equal("com.example.kids.numbersfree", info.bundleIdentifier);
		Assert.Equal("com.example.kids.numbers", info.fullVersionAppId);
		Assert.Equal("com.example.kids.numbersfree", info.liteVersionAppId);
		Assert.Equal("2.4.1", info.bundleVersion);
		Assert.Equal(20401, info.assetBundleCode);
		Assert.True(info.trackFullVersion);
		Assert.Equal(2, AppSettings.instance.scene.mainIndex);
		Assert.Equal(0, AppSettings.instance.scene.logoIndex);
		Assert.True(AppSettings.instance.ui.supportedLang[MageAppUILang.ru]);
		Assert.False(AppSettings.instance.ui.supportedLang[MageAppUILang.de]);
		Assert.Equal("en", AppSettings.instance.ui.defaultLangStr);
		Assert.Equal("UI/Sounds/SingleClick", AppSettings.instance.ui.uriClick);
		// Reflection writes the private field behind activeAppType to read the freemium short id.
		// It is set back to free before the assertion, so a failing assertion cannot leave the
		// shared instance in the freemium state.
		FieldInfo appTypeField = typeof(AppSettings.AppInformation).GetField("_activeAppType", BindingFlags.NonPublic | BindingFlags.Instance);
		appTypeField.SetValue(info, MageAppType.freemium);
		string freemiumFullId = info.fullVersionShortBundleId;
		appTypeField.SetValue(info, MageAppType.free);
		Assert.Equal("numbers", freemiumFullId);
	}

	[Fact]
	public void AppSettings_MissingAssetGivesBlankSettings()
	{
		string asset = Path.Combine(AppContext.BaseDirectory, "Resources", "Settings", "AppSettings_unityeditor_std.asset");
		FieldInfo cached = typeof(AppSettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
		// The asset is renamed rather than deleted so the finally block can put it back.
		File.Move(asset, asset + ".away");
		try
		{
			// Clearing the cached instance forces the next access to reload, find no asset and
			// fall back to blank values.
			cached.SetValue(null, null);
			Assert.Equal(MageAppType.paid, AppSettings.instance.appInfo.activeAppType);
			Assert.Equal(1, AppSettings.instance.scene.mainIndex);
		}
		finally
		{
			File.Move(asset + ".away", asset);
			// Clearing again makes later tests reload the real asset instead of reusing the blank
			// settings.
			cached.SetValue(null, null);
		}
	}

	[Fact]
	public void PrjSettings_DebugButtonsDeleteCrossPromoFiles()
	{
		PrjSettings.PrjPlatformSettings settings = PrjSettings.instance.activePlatformSettings;
		File.WriteAllText(AppsIdentifiersState.localUri, "{}");
		File.WriteAllText(CrossPromoState.localUri, "{}");
		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "CrossBundles"));

		settings.DeleteAppsIdentifiersState();
		settings.DeleteCrossPromoState();
		settings.DeleteCPBundles();
		// The second delete of the cross-promo state runs after the file is already gone, so the
		// test also proves that call does not throw.
		settings.DeleteCrossPromoState();

		Assert.False(File.Exists(AppsIdentifiersState.localUri));
		Assert.False(File.Exists(CrossPromoState.localUri));
		Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "CrossBundles")));
	}
}
