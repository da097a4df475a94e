/*
 * Switches the game scene's panel groups by state. Each Panel pairs some objects with a State.
 * SetState shows the objects of the matching state and hides all others. Each of the five
 * UI_States methods selects one state, and Awake starts in the game state.
 */
using System;
using UnityEngine;

public class UI_Game : MonoBehaviour, UI_States
{
	[Serializable]
	public struct Panel
	{
		public GameObject[] obj;
		public State state;
	}

	[SerializeField]
	private Panel[] panels;

	public enum State
	{
		game, pause, receipt, winLose, shop
	}

	void Awake()
	{
		SetState(State.game);
	}

	/// <summary>
	/// Each group is active only in its own state, as in MenuManager.
	/// </summary>
	public void SetState(State state)
	{
		// A state with no panel hides everything. An object listed under two states ends up as the
		// last of its panels decides.
		foreach (var panel in panels)
		{
			foreach (var obj in panel.obj)
				obj.SetActive(panel.state == state);
		}
	}

	public void Game()
	{
		SetState(State.game);
	}

	public void Pause()
	{
		SetState(State.pause);
	}

	public void Receipt()
	{
		SetState(State.receipt);
	}

	public void WinLose()
	{
		SetState(State.winLose);
	}

	public void OpenShop()
	{
		SetState(State.shop);
	}
}
