/*
 * Drives the game scene's flow through GameManager: pausing, the receipt, the end of a mission
 * with its stars, reward and ads, and the buttons shown afterwards. Commands go through Play.Run
 * and their console output is matched. End sets the order manager's counts directly and then calls
 * MissionEnded, so no test has to wait for the mission timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameFlowTests
{
	static string TextOf(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	/// <summary>
	/// Counts the star objects currently found in the scene, from 0 to 3.
	/// </summary>
	static int Stars()
	{
		int shown = 0;
		foreach (string star in new[] { "Star1", "Star2", "Star3" })
			shown += Play.Shown(star) ? 1 : 0;
		return shown;
	}

	// Ends the mission with these counts, as the order manager's timer does
	static string End(int completed, int failed, int mission = 0, bool freeMode = false)
	{
		var orders = GameManager.Instance.orderManager;
		// Play.Set writes the field by reflection, public or not.
		Play.Set(orders, "freeMode", freeMode);
		orders.curMission = mission;
		orders.completedOrders = completed;
		orders.failedOrders = failed;
		return Play.Output(GameManager.Instance.MissionEnded);
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumes()
	{
		Play.Load("Game", keys: true);
		// With keys loaded, the first pause press shows an interstitial and stops time and sound,
		// and the second press resumes both.
		Assert.Contains("Ad: interstitial shown", Play.Run("GameManager.ButtonPause"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause && Play.Shown("pausePanel"));

		Assert.Contains("Analytics: Tap Resume PW", Play.Run("GameManager.ButtonPause"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!AudioListener.pause && Play.Shown("gamePanel"));
	}

	[Fact]
	public void ReceiptFreezesTimeWhileItShowsTheDish()
	{
		Play.Load("Game");
		Play.Run("GameManager.ShowReceipt Tomato 12.7");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shown("receiptPanel"));
		Assert.Equal("Tomato", TextOf("ReceiptDish"));
		// 12.7 seconds is shown as "12", the whole seconds only.
		Assert.Equal("12", TextOf("ReceiptTime"));

		Play.Run("GameManager.CloseReceiptPanel");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Shown("gamePanel"));
	}

	[Fact]
	public void MissionEndsWhenTheTimeRunsOutAndPaysTheReward()
	{
		Play.Load("Game");
		int money = PlayerPrefs.GetInt("money");
		Play.Run("PlayerController.Use StorageOf_tomato", "PlayerController.Use OrderTable");
		// Seventy seconds of waits pass the mission's end: one tomato order was delivered and two
		// failed.
		string output = Play.Run("wait 60", "wait 10");

		var orders = GameManager.Instance.orderManager;
		Assert.Equal(2, orders.failedOrders);
		Assert.Equal(1, Play.Count(output, "Sound win plays"));
		Assert.Equal(1, Play.Count(output, "Ad: interstitial shown"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shown("winLosePanel"));
		Assert.Equal(1, Stars());
		Assert.Equal("Mission 1", TextOf("Title"));
		// Two failed orders cost 10 and leave a total of 2; money rises by that total and mission1
		// is unlocked.
		Assert.Equal("10", TextOf("Penalty"));
		Assert.Equal("2", TextOf("Total"));
		Assert.Equal(money + 2, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission1"));
	}

	[Fact]
	public void StarsFollowTheShareOfCompletedOrdersAndTheBestIsKept()
	{
		Play.Load("Game");
		// Each row is completed, failed, expected stars: 24 of 100 gives 0, 1 of 4 (25%) gives 1,
		// 49% gives 1, 50% gives 2, 79% gives 2, 80% gives 3, and no orders at all gives 0.
		int[,] cases = { { 0, 0, 0 }, { 24, 76, 0 }, { 1, 3, 1 }, { 49, 51, 1 }, { 1, 1, 2 }, { 79, 21, 2 }, { 4, 1, 3 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			End(cases[i, 0], cases[i, 1], 10);
			Assert.Equal(cases[i, 2], Stars());
		}
		// After the last row, which earned three stars, missionStars10 holds 3.
		Assert.Equal(3, PlayerPrefs.GetInt("missionStars10"));

		// With nothing completed the lose sound plays, the next mission stays locked and no stars
		// are stored.
		Assert.Contains("Sound lose plays", End(0, 5, 20));
		Assert.Equal(0, PlayerPrefs.GetInt("mission21"));
		Assert.Equal(0, PlayerPrefs.GetInt("missionStars20"));
	}

	[Fact]
	public void RewardIsNeverBelowZero()
	{
		Play.Load("Game");
		int money = PlayerPrefs.GetInt("money");
		End(0, 3);
		// The penalty of 15 for three failed orders would make the total negative, so it stays at
		// 0 and the money is unchanged.
		Assert.Equal(0, GameManager.Instance.orderManager.totalReward);
		Assert.Equal(15, GameManager.Instance.orderManager.penaltyInGold);
		Assert.Equal(money, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void InterstitialsShowAtACampaignsEndButNotInFreeMode()
	{
		Play.Load("Game");
		// In free mode the title says so and no interstitial appears.
		Assert.DoesNotContain("Ad: interstitial shown", End(1, 0, freeMode: true));
		Assert.Equal("Free mode", TextOf("Title"));
		Assert.Contains("Ad: interstitial shown", End(1, 0));
	}

	[Fact]
	public void AfterTheMissionReplayNextRoundAndMainMenu()
	{
		Play.Load("Game", keys: true);
		End(1, 0, freeMode: true);
		// In free mode PlayNext restarts in place, with time running and the counts reset; after a
		// campaign mission it opens the shop.
		Play.Run("GameManager.PlayNext");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, GameManager.Instance.orderManager.completedOrders);
		Assert.True(Play.Shown("gamePanel"));

		End(1, 0);
		Play.Run("GameManager.PlayNext");
		Assert.True(Play.Shown("shopPanel"));

		var manager = GameManager.Instance;
		Assert.Contains("Analytics: Replay Level 1", Play.Run("GameManager.RestartGame"));
		// The restart reloads the scene, so the old manager is destroyed and compares equal to
		// null.
		Assert.True(manager == null);
		Assert.Equal("Game", SceneManager.GetActiveScene().name);

		Assert.Contains("Analytics: Tap Main Menu PW", Play.Run("GameManager.MainMenu"));
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}
}
