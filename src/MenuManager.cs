/*
 * Runs the main menu as a small state machine. Each Panel entry groups objects that are shown in
 * one State only, and SetState turns those on and every other entry's objects off. Button handlers
 * move between main, shop, mode select and missions, and PlayGame loads the Game scene. A loading
 * panel covers the menu from OnEnable until the Amazon load callback fires, and the UI_States
 * game-screen methods here do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;

public class MenuManager : MonoBehaviour, UI_States
{
	[Serializable]
	public struct Panel
	{
		public GameObject[] obj;
		public State state;
	}
	
	[SerializeField]
	private Panel[] panels;

	[SerializeField]
	private GameObject loadingPanel;

	public enum State
	{
		main, shop, missions, modeSelect
	}
	
	// Use this for initialization
	void Awake()
	{
		// Awake runs before OnEnable, so the main state is set before the loading panel appears.
		SetState(State.main);
	}

	void OnEnable()
	{
		loadingPanel.SetActive(true);

		// Removed in OnDisable, so a disabled menu does not react to the load.
		Amazon.AddOnLoadListener(OnDataLoaded);

		Time.timeScale = 1f;
	}

	void OnDisable()
	{
		Amazon.RemoveOnLoadListener(OnDataLoaded);
	}

	void OnDataLoaded(bool ok)
	{	
		loadingPanel.SetActive(false);
	}

	// Button PlayGame event
	public void OpenShop()
	{
		FlurryAnalyticsBootstrap.Instance.pSetEventStr("Tap Play Game MM");
		
		SetState(State.shop);	
	}

	// Close Shop event
	public void CloseShop()
	{
		SetState(State.main);
	}

	//Open mission panel
	public void OpenMissions()
	{
		SetState(State.missions);
	}

	//Close mission panel
	public void CloseMissions()
	{
		SetState(State.modeSelect);
	}

	//Open free/campaign
	public void OpenModeSelect()
	{
		SetState(State.modeSelect);
	}

	//Close free/campaign
	public void CloseModeSelect()
	{
		SetState(State.shop);
	}

	// Play button event
	public void PlayGame()
	{	
		LoadingManager.Instance.LoadSceneAsync("Game");
	}

	/// <summary>
	/// An object listed under several entries ends with the visibility chosen by the last entry
	/// that contains it.
	/// </summary>
	public void SetState(State state)
	{
		for (int i = 0; i < panels.Length; i++)
		{
			for (int k = 0; k < panels[i].obj.Length; k++)
			{
				panels[i].obj[k].SetActive(panels[i].state == state);
			}
		}
	}

	public void Game()
	{
	}
	
	public void Receipt()
	{
	}

	public void WinLose()
	{
	}

	public void Pause()
	{
	}
}
