/*
 * Exercises the in-game menu of a level scene: pause, options, sound, scene changes with ads, car
 * reset and the back key. Start builds GameScene for Level 1, runs a frame and only then sets
 * globalTimeScale to 0.5. A resumed game is therefore recognised by a scale of 0.5 rather than 1.
 * Engine is the player's AudioSource, used to see whether effects are muted.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameplayMenuTests : SceneTest
{
	static MenuHandlerGameplay Start()
	{
		MenuHandlerGameplay menu = Scenes.GameScene("Level 1");
		Host.Frame();
		GameManager.I.globalTimeScale = 0.5f;
		return menu;
	}

	static AudioSource Engine => GameManager.I.playerObject.GetComponent<AudioSource>();

	[Fact]
	public void PauseFreezesTimeAndEffectsShowsBannerAndOptionsAndResumes()
	{
		MenuHandlerGameplay menu = Start();
		// Pausing sets the scale to 0.0001 rather than zero, mutes the engine but not the music,
		// and shows the banner and options. The round timer must not move over a simulated second.
		menu.PauseGame();
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.False(Engine.enabled);
		Assert.True(menu.musicSource.enabled);
		Assert.True(Advertisement.Banner.Showing);
		Assert.True(menu.optionsMenu.activeSelf);
		float timer = TimeManager.I.timer;
		Host.Run(1f);
		Assert.Equal(timer, TimeManager.I.timer);

		// A second PauseGame call toggles back to the 0.5 global scale, restores the engine, hides
		// the banner, and lets the timer advance on the next frame.
		menu.PauseGame();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(Engine.enabled);
		Assert.True(menu.gameplayCanvas.activeSelf);
		Assert.False(Advertisement.Banner.Showing);
		Host.Frame();
		Assert.True(TimeManager.I.timer > timer);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OptionsOpenAtNormalSpeedWithEffectsMutedAndCloseBack()
	{
		MenuHandlerGameplay menu = Start();
		// Options, unlike pause, run at scale 1 with effects muted, and closing them restores 0.5.
		menu.OptionsMenu();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(menu.optionsMenu.activeSelf);
		Assert.False(Engine.enabled);
		menu.OptionsMenu();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(menu.optionsMenu.activeSelf);
		Assert.True(Engine.enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SoundToggleFlipsVolumeAndSpriteAndStoredChoicesApplyAtStart()
	{
		// Stored volumes of 0 are applied at start: the listener volume is 0 and the music source
		// is off.
		PlayerPrefs.SetInt("PlayerVolume", 0);
		PlayerPrefs.SetInt("MusicVolume", 0);
		MenuHandlerGameplay menu = Start();
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(menu.musicSource.enabled);

		// EnableSound toggles. The first call stores 1 and sets volume 1 with the on sprite, and
		// the second sets volume 0 with the off sprite.
		menu.EnableSound();
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerVolume"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Same(menu.soundsONSprite, menu.soundSprite.sprite);
		menu.EnableSound();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(menu.soundsOFFSprite, menu.soundSprite.sprite);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RestartMainMenuAndNextLevelShowAnAdAndLoadTheirSceneASecondLater()
	{
		// MainMenu is registered as an empty scene and GameScene as one Scenes.GameScene builds.
		// The load picks its level from the stored name.
		Host.AddScene("MainMenu", null);
		Host.AddScene("GameScene", () => Scenes.GameScene());
		PlayerPrefs.SetString("SelectedLevelGameObjectName", "Level 1");
		Application.LoadLevel("GameScene");
		Host.Run(0.04f);
		GameObject player = GameManager.I.playerObject;
		AdManager.I.DisplayBanner();
		// Restart hides the banner and shows one ad at once. The old player still exists at 0.98 s
		// and has been replaced by 1.02 s, so the reload comes about a second later.
		MenuHandlerGameplay.Instance.RestartScene();
		Assert.False(Advertisement.Banner.Showing);
		Assert.Single(Advertisement.Shown);
		Host.Run(0.98f);
		Assert.True(player != null);
		Host.Run(0.04f);
		Assert.True(player == null && GameManager.I.playerObject != null);

		// NextLevel stores "Level 2" under both keys. Its ad is counted by 0.6 s, and Level 2 is
		// the active level by 1.1 s.
		MenuHandlerGameplay.Instance.NextLevel();
		Assert.Equal("Level 2", PlayerPrefs.GetString("SceneIndex"));
		Assert.Equal("Level 2", PlayerPrefs.GetString("SelectedLevelGameObjectName"));
		Host.Run(0.6f);
		Assert.Equal(2, Advertisement.Shown.Count);
		Host.Run(0.5f);
		Assert.Equal("Level 2", SimulatorManager.I.currentActiveLevel.name);

		// MainMenu repeats the pattern: the banner goes off, a third ad shows at once, and
		// MainMenu is loaded within 1.1 s.
		AdManager.I.DisplayBanner();
		MenuHandlerGameplay.Instance.MainMenu();
		Assert.False(Advertisement.Banner.Showing);
		Assert.Equal(3, Advertisement.Shown.Count);
		Host.Run(1.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ResetCarPutsThePlayerBackOnTheSpawner()
	{
		Start();
		Transform player = GameManager.I.playerObject.transform;
		player.position = Vector3.up;
		player.rotation = Quaternion.identity;
		// The player must land at (5, 0, 5) turned 90 degrees about y, whatever position and
		// rotation it had before.
		MenuHandlerGameplay.Instance.ResetCar();
		Assert.Equal(new Vector3(5, 0, 5), player.position);
		Assert.Equal(Quaternion.Euler(0, 90, 0), player.rotation);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BackKeyAndPauseMainMenuEndTheRoundFailed()
	{
		MenuHandlerGameplay menu = Start();
		// Three exits are checked on fresh scenes, with Host.Reset between them. The back key
		// alone ends the round failed about a second later (still in game at 0.98 s, game over by
		// 1.02 s). The back key while paused also reaches game over within 1.1 s. The pause menu's
		// ad button shows game over at once with time back at scale 1.
		Host.Press(KeyCode.Escape);
		Host.Run(0.98f);
		Assert.True(GameManager.I.inGame);
		Host.Run(0.04f);
		Assert.True(menu.gameoverCanvas.activeSelf);
		Assert.Empty(Host.Exceptions);

		Host.Reset();
		menu = Start();
		menu.PauseGame();
		Host.Press(KeyCode.Escape);
		Host.Run(1.1f);
		Assert.True(menu.gameoverCanvas.activeSelf);

		Host.Reset();
		menu = Start();
		menu.PauseGame();
		menu.showAdFromPauseMainMenu();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(menu.gameoverCanvas.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
