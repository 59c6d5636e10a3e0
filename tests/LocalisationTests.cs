/*
 * Checks that language switching in the I2 localisation layer reaches script terms, the
 * SetLanguage component, character names, the powerup board's material, and a few demo-scene and
 * sound behaviours. xUnit builds a new instance for each test, so the constructor resets the
 * editor scene and the localisation manager before every test. Tests that change static state,
 * such as the data file, the language list or the charge mode, put it back before they end so the
 * next test starts from the defaults.
 */
using System.IO;
using I2.Loc;
using MobileGameFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LocalisationTests
{
	public LocalisationTests()
	{
		TestScene.Reset(CurrentPlatform.EDITOR);
		LocalizationManager.Reset();
	}

	[Fact]
	public void TermFollowsCurrentLanguage()
	{
		Assert.Equal("Controls", ScriptLocalization.Controls);
		// A term property is looked up again on each read, so the same property returns the
		// Spanish text once the language changes.
		LocalizationManager.CurrentLanguage = "Spanish";
		Assert.Equal("Controles", ScriptLocalization.Controls);
		Assert.Equal("es", LocalizationManager.CurrentLanguageCode);
	}

	[Fact]
	public void SetLanguageAppliesOnlyKnownLanguages()
	{
		SetLanguage setter = new GameObject("SetLanguage").AddComponent<SetLanguage>();
		// "Klingon" is not a language in the default data, so ApplyLanguage leaves the language at
		// English.
		setter._Language = "Klingon";
		setter.ApplyLanguage();
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		setter._Language = "German";
		setter.ApplyLanguage();
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Equal("de", LocalizationManager.CurrentLanguageCode);
	}

	[Fact]
	public void CharacterNamesFollowInit()
	{
		LocalizationManager.CurrentLanguage = "French";
		// Names are read into CharNames when Init runs, so Init must follow the language change;
		// the reset and second Init below return the cached names to English for later tests.
		CharacterInfo.Init();
		Assert.Equal(59, CharacterInfo.CharNames.Length);
		Assert.Equal("Aventurier", CharacterInfo.CharNames[0]);
		Assert.Equal("Singe doré", CharacterInfo.CharNames[1]);
		Assert.Equal("Chaperon rouge", CharacterInfo.CharNames[2]);
		Assert.Equal("Bûcheron", CharacterInfo.CharNames[58]);
		LocalizationManager.Reset();
		CharacterInfo.Init();
	}

	[Theory]
	[InlineData("English", 0)]
	[InlineData("German", 1)]
	[InlineData("French", 2)]
	[InlineData("Spanish", 3)]
	[InlineData("Klingon", -1)]
	public void PowerupBoardTakesLanguageMaterial(string language, int expected)
	{
		// The data file is saved so it can be restored after the unknown-language case swaps it
		// out.
		string file = LocalizationManager.DataFile;
		if (expected < 0)
		{
			// For that case the data gets one language, Klingon, with no code the board knows, so
			// the board keeps its starting material, index 4.
			LocalizationManager.DataFile = Path.GetTempFileName();
			File.WriteAllText(LocalizationManager.DataFile, "Term\tKlingon [tlh]\n");
		}
		LocalizationManager.CurrentLanguage = language;
		Material[] materials = { new Material(), new Material(), new Material(), new Material(), new Material() };
		GameObject board = new GameObject("Board");
		board.AddComponent<MeshRenderer>().material = materials[4];
		UIPowerupLocalization localization = board.AddComponent<UIPowerupLocalization>();
		localization.EN_Material = materials[0];
		localization.DE_Material = materials[1];
		localization.FR_Material = materials[2];
		localization.ES_Material = materials[3];
		// One frame lets the board component run and choose a material for the current language.
		EngineHost.Frame();
		if (expected < 0)
			File.Delete(LocalizationManager.DataFile);
		LocalizationManager.DataFile = file;
		LocalizationManager.Reset();
		Assert.Same(materials[expected < 0 ? 4 : expected], board.GetComponent<MeshRenderer>().material);
	}

	[Theory]
	[InlineData(_ChargeMode.PrecisionDistanceMode, _ChargeMode.PrecisionTimeMode)]
	[InlineData(_ChargeMode.PrecisionTimeMode, _ChargeMode.CoarseDistanceMode)]
	[InlineData(_ChargeMode.CoarseDistanceMode, _ChargeMode.CoarseTimeMode)]
	[InlineData(_ChargeMode.CoarseTimeMode, _ChargeMode.PrecisionDistanceMode)]
	public void ChargeModeSwitcherCycles(_ChargeMode from, _ChargeMode next)
	{
		TapDetector.SetChargeMode(from);
		Example.Scenes.Demo();
		// The switcher's GUI button is labelled with the current mode's name, and pressing it
		// moves to the next mode in the cycle; the last mode wraps back to the first.
		Assert.True(EngineHost.PressGui(from.ToString()));
		Assert.Equal(next, TapDetector.GetChargeMode());
		// The charge mode is static, so it is set back to the default for other tests.
		TapDetector.SetChargeMode(_ChargeMode.PrecisionDistanceMode);
	}

	[Fact]
	public void DemoTargetEmitsThenMoves()
	{
		Example.Scenes.Demo();
		DemoSceneTarget target = TestScene.Get<DemoSceneTarget>("Target");
		target.transform.position = new Vector3(1f, 2f, 0f);
		// On the trigger, 30 particles are emitted at the target's position while the target
		// itself has not moved yet.
		EngineHost.Send(target.gameObject, "OnTriggerEnter");
		Assert.Equal(30, target.hitEffect.particleCount);
		Assert.Equal(new Vector3(1f, 2f, 0f), target.hitEffect.transform.position);
		Assert.Equal(new Vector3(1f, 2f, 0f), target.transform.position);
		// Only after a frame does the target jump to a new spot inside its min/max bounds, keeping
		// z at 0.
		EngineHost.Frame();
		Vector3 pos = target.transform.position;
		Assert.NotEqual(new Vector3(1f, 2f, 0f), pos);
		Assert.InRange(pos.x, target.minX, target.maxX);
		Assert.InRange(pos.y, target.minY, target.maxY);
		Assert.Equal(0f, pos.z);
	}

	[Fact]
	public void BackLoadsMenu()
	{
		Example.Scenes.Demo();
		Assert.True(EngineHost.PressGui("Back to Menu"));
		Assert.Equal("_Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SoundVolumeFallsWithDistance()
	{
		Assert.Equal(1f, SoundDistanceVolume.calc(0f));
		// Full volume at distance 0, half at 3.5 (compared to 4 decimal places), silent at 10.
		Assert.Equal(0.5f, SoundDistanceVolume.calc(3.5f), 4);
		Assert.Equal(0f, SoundDistanceVolume.calc(10f));
	}
}
