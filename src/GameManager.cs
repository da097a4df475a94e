/*
 * Holds the shared state of a level scene. It finds the scene's UI_States controller, keeps the
 * player's money in step with PlayerPrefs and the on-screen texts, and drives the pause, receipt
 * and mission-end screens through Time.timeScale. Money is read once the Amazon load callback
 * fires, or right away if an earlier scene already saw that load, which a static flag records.
 * MissionEnded turns the share of completed orders into zero to three stars, stores them, asks the
 * order manager for rewards and passes the totals to the win/lose panel. The restart, next and
 * menu actions log analytics events and load scenes through LoadingManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FyberPlugin;

public class GameManager : MonoBehaviour
{
	private static GameManager instance;
	
	/// <summary>
	/// Finds the scene's GameManager on first use; returns null when there is none.
	/// </summary>
	public static GameManager Instance
	{
		get
		{ 
			if (instance == null)
			{ 
				instance = FindObjectOfType<GameManager>();
			}
			return instance;
		}
	}
	
	private UI_States uiGame;

	private bool isPause;

	[SerializeField]
	public OrderManager orderManager;
	[SerializeField]
	private WinLosePanel winlosePanel;
	[SerializeField]
	private ReceiptPanel receiptPanel;

	public List<string> orders;
	private int money = 0;

	/// <summary>
	/// Static, so it persists across scene loads; once set, Awake reads prefs at once instead of
	/// waiting for the callback.
	/// </summary>
	private static bool amazonMoneyLoadedFromBalance;

	[SerializeField]
	private Text[] moneyTexts;

	private bool isWin;							//if player won - true
	private bool isLose;

	private List<OrderTable> orderTables = new List<OrderTable>();
	
	void Awake()
	{
		AudioManager.Unpause();
		
		// A MenuManager marks the menu scene; otherwise the UI_Game object supplies the UI_States
		// component. If neither is found, uiGame stays null.
		var uiMenu = FindObjectOfType<MenuManager>();
		
		if (uiMenu != null)
		{
			uiGame = uiMenu.gameObject.GetComponent<UI_States>();
		}
		else
		{
			var uiGame = FindObjectOfType<UI_Game>();
			if (uiGame != null)
			{
				this.uiGame = uiGame.gameObject.GetComponent<UI_States>();
			}
			else
			{
				Debug.Log("Не могу найти на сцену скрипт наследующий интерфейс UI_States");
			}
		}

		// Resets the time scale that a pause, a receipt or a mission end may have left at 0.
		Time.timeScale = 1f;

		if (!amazonMoneyLoadedFromBalance)
		{
			// Defers LoadPrefs until the Amazon callback; OnDisable removes the listener so a
			// disabled manager is not called.
			Amazon.AddOnLoadListener(OnLoad);
		}
		else
		{
			LoadPrefs();
		}
	}

	void OnLoad(bool _result)
	{
		LoadPrefs();
	}

	void OnDisable()
	{
		Amazon.RemoveOnLoadListener(OnLoad);
	}

	//load some prefs
	private void LoadPrefs()
	{
		amazonMoneyLoadedFromBalance = true;

		money = PlayerPrefs.GetInt("money", 0);
		UpdateMoneyTexts();
	}

	void Start()
	{
		Time.timeScale = 1f;

		AudioManager.PlayMusic(SceneManager.GetActiveScene().buildIndex == 0 ? "MenuMusic" : "GameMusic", 0.35f);
		UpdateMoneyTexts();
	}

	private void UpdateMoneyTexts()
	{
		for (int i = 0; i < moneyTexts.Length; i++)
		{
			moneyTexts[i].text = money.ToString();
		}
	}

	public bool CheckMoney(int amount)
	{
		return money >= amount;
	}

	/// <summary>
	/// Does not check the balance, so money can go below zero unless CheckMoney is tested first;
	/// every change is written to PlayerPrefs at once.
	/// </summary>
	public void SpentMoney(int amount)
	{
		money -= amount;
		PlayerPrefs.SetInt("money", money);

		UpdateMoneyTexts();
	}

	public void AddMoney(int amount)
	{
		money += amount;
		PlayerPrefs.SetInt("money", money);

		UpdateMoneyTexts();
	}

	public void ButtonPause()
	{
		// The first press pauses. The listener pause stops pooled sounds while music and UI
		// continue, and timeScale 0 freezes scaled-time gameplay.
		isPause = !isPause;

		if (!isPause)
		{
			AudioManager.Unpause();
			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Resume PW");
			uiGame.Game();
		}
		else
		{
			AudioManager.Pause();
			uiGame.Pause();
			InterstitialAd.Instance.Show("pause");
		}

		Time.timeScale = isPause ? 0f : 1f;
	}

	public void ShowReceipt(string _name, float curTimer)
	{
		// Freezes scaled time while the receipt shows; CloseReceiptPanel sets it back to 1.
		Time.timeScale = 0f;
		receiptPanel.ShowReceipt(_name, curTimer);
		uiGame.Receipt();
	}

	public void CloseReceiptPanel()
	{
		Time.timeScale = 1f;
		uiGame.Game();
	}

    public void AddOrderTable(OrderTable t)
    {
        orderTables.Add(t);
    }
    
    public void HighLightOrderTables(bool on)
    {
		for (int i = 0; i < orderTables.Count; i++)
		{
			orderTables[i].SetHighlight(on);
		}
	}

	//Mission end
	public void MissionEnded()
	{	
		if (!orderManager.isFreeMode())
		{
			InterstitialAd.Instance.Show("missionend");
		}

		//calc how many stars is enough
		float winPercent = orderManager.completedOrders > 0 ? (float) orderManager.completedOrders / (orderManager.completedOrders + orderManager.failedOrders) : 0f;

		// E.g. 6 completed and 2 failed orders give 0.75, which is 75 %, so 2 stars; no completed order gives 0.
		int starsAmmount = CalcStars(winPercent * 100);

		// Any star counts as a win, so a win needs at least 25 % completed orders.
		if (starsAmmount > 0)
		{
			isWin = true;

			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Win Level " + (orderManager.isFreeMode() ? "FreeMode" : (orderManager.curMission + 1).ToString()));
			// This key is 1-based, so mission index 0 is saved as "mission1", while "missionStars"
			// uses the 0-based index.
			PlayerPrefs.SetInt("mission" + (orderManager.curMission + 1), 1);

			if (!orderManager.isFreeMode())
				AudioManager.PlaySound("win");
		}
		else
		{
			isLose = true;

			if (!orderManager.isFreeMode())
				AudioManager.PlaySound("lose");

			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Lose Level " + (orderManager.isFreeMode() ? "FreeMode" : (orderManager.curMission + 1).ToString()));
		}

		// save highest stars count for this mission
		if (PlayerPrefs.GetInt("missionStars" + orderManager.curMission, 0) < starsAmmount)
		{
			PlayerPrefs.SetInt("missionStars" + orderManager.curMission, starsAmmount);
		}
		
		// Freezes gameplay before the rewards are calculated and the panel is filled.
		Time.timeScale = 0f;

		//Calculating player rewards
		orderManager.CalculateReward();

		winlosePanel.Initialize(orderManager, starsAmmount, orderManager.completedOrders, orderManager.failedOrders,
			orderManager.rewardSum, orderManager.tipSum, orderManager.penaltyInGold, orderManager.totalReward);


		uiGame.WinLose();
	}

	public void RestartGame()
	{	
		Time.timeScale = 1f;

		if (isPause)
		{
			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Replay PW");
		}
		
		if (isWin)
		{
			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Replay WW");
		}
		else if (isLose)
		{
			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Replay LW");
		}

		FlurryAnalyticsBootstrap.Instance.pSetEventStr("Replay Level " + (orderManager.isFreeMode() ? "Freemode" : (orderManager.curMission + 1).ToString()));
		LoadingManager.Instance.LoadSceneAsync("Game");
	}

	// Play next mission
	public void PlayNext()
	{
		// Free mode continues in the same scene by resetting the order timer; campaign mode opens
		// the shop UI instead.
		if (orderManager.isFreeMode())
		{
			Time.timeScale = 1f;
			orderManager.ResetTimer();
			uiGame.Game();
		}
		else
		{
			uiGame.OpenShop();
		}
	}

	// Go to menu button
	public void MainMenu()
	{
		Time.timeScale = 1f;

		if (isWin)
		{
			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Main Menu WW");
		}
		else if (isLose)
		{
			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Main Menu LW");
		}
		else
		{
			FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Main Menu PW");
		}


		LoadingManager.Instance.LoadSceneAsync("Menu");
	}

	/// <summary>
	/// Below 25 gives 0 stars, 25 up to 50 gives 1, 50 up to 80 gives 2, and 80 or more gives 3;
	/// exactly 50 gives 2.
	/// </summary>
	private int CalcStars(float percent)
	{
		if (percent < 80)
		{
			if (percent < 50)
			{
				if (percent < 25)
				{
					return 0;
				}
				
				return 1;
			}

			return 2;
		}

		return 3;
	}
}
