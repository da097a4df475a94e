/*
 * Tests the menu scene's panel navigation, scene loading through LoadingManager, and the wallet
 * kept in PlayerPrefs under "money". Loads take effect on the next frame, so each load is followed
 * by a frame before the active scene is checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PanelsFollowTheButtonsAndPlayLoadsTheGame()
	{
		Play.Load("Menu");
		Assert.True(Play.Shown("mainPanel"));
		Assert.False(Play.Shown("LoadingPanel"));

		// After opening panels in a chain only the last is shown, and each close steps back one
		// panel.
		Play.Run("MenuManager.OpenShop", "MenuManager.OpenModeSelect", "MenuManager.OpenMissions");
		Assert.True(Play.Shown("missionsPanel"));
		Assert.False(Play.Shown("shopPanel") || Play.Shown("modeSelectPanel"));
		Play.Run("MenuManager.CloseMissions");
		Assert.True(Play.Shown("modeSelectPanel"));
		Play.Run("MenuManager.CloseModeSelect");
		Assert.True(Play.Shown("shopPanel"));
		Play.Run("MenuManager.CloseShop");
		Assert.True(Play.Shown("mainPanel"));

		Play.Run("MenuManager.PlayGame");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ScenesLoadByNameIndexOrReload()
	{
		Play.Load("Game");
		var manager = GameManager.Instance;
		// A reload shows the loading panel at once; the next frame replaces the GameManager with a
		// new one.
		LoadingManager.Instance.ReloadSceneAsync();
		Assert.True(Play.Shown("LoadingPanel"));
		Engine.Frame(0.1f);
		Assert.True(manager == null);
		Assert.NotNull(GameManager.Instance);

		// Build index 0 loads the Menu scene.
		LoadingManager.Instance.LoadSceneAsync(0);
		Engine.Frame(0.1f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void WalletIsReadOnceLoadedAndSavedOnEveryChange()
	{
		// Money stored before the scene loads is read when it loads.
		PlayerPrefs.SetInt("money", 100);
		Play.Load("Menu");
		var text = GameObject.Find("MoneyText").GetComponent<Text>();
		Assert.Equal("100", text.text);

		Assert.True(GameManager.Instance.CheckMoney(100));
		Assert.False(GameManager.Instance.CheckMoney(101));
		GameManager.Instance.SpentMoney(30);
		GameManager.Instance.AddMoney(5);
		// 100 − 30 + 5 = 75, both saved and shown.
		Assert.Equal(75, PlayerPrefs.GetInt("money"));
		Assert.Equal("75", text.text);
	}
}
