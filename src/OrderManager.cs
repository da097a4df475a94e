using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class OrderManager : MonoBehaviour
{
	[SerializeField]
	private string[] dishes;					//what customers order
	[SerializeField]
	private int ordersAtOnce = 3;
	[SerializeField]
	private float roundTime = 120f;				//seconds
	[SerializeField]
	private int price = 10;
	[SerializeField]
	private int tip = 2;
	[SerializeField]
	private int penalty = 5;					//per failed order
	[SerializeField]
	private bool freeMode;

	public int curMission;

	public int completedOrders;
	public int failedOrders;
	public int rewardSum;
	public int tipSum;
	public int penaltyInGold;
	public int totalReward;

	private List<string> orders = new List<string>();
	private float timer;
	private bool ended;

	void Start()
	{
		ResetTimer();
	}

	/// <summary>
	/// When the round's time runs out, every open order fails and the mission ends, once.
	/// </summary>
	void Update()
	{
		if (ended)
			return;

		timer -= Time.deltaTime;

		if (timer <= 0)
		{
			ended = true;
			failedOrders += orders.Count;
			orders.Clear();
			GameManager.Instance.MissionEnded();
		}
	}

	public bool isFreeMode()
	{
		return freeMode;
	}

	// Starts a round with fresh orders
	public void ResetTimer()
	{
		timer = roundTime;
		ended = false;
		completedOrders = failedOrders = rewardSum = tipSum = penaltyInGold = totalReward = 0;

		orders.Clear();
		for (int i = 0; i < ordersAtOnce; i++)
		{
			AddOrder();
		}
	}

	/// <summary>
	/// A dish among the open orders completes one of them and a new order takes its place.
	/// </summary>
	public bool CheckInOrders(string _name)
	{
		if (!orders.Remove(_name))
			return false;

		completedOrders++;
		rewardSum += price;
		tipSum += tip;
		AddOrder();
		return true;
	}

	public void CalculateReward()
	{
		penaltyInGold = failedOrders * penalty;
		totalReward = Math.Max(0, rewardSum + tipSum - penaltyInGold);
		GameManager.Instance.AddMoney(totalReward);
	}

	private void AddOrder()
	{
		orders.Add(dishes[Random.Range(0, dishes.Length)]);
		Debug.Log("Orders: " + string.Join(", ", orders));
	}
}
