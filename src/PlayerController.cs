using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private static PlayerController instance;

	public static PlayerController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<PlayerController>();
			}
			return instance;
		}
	}

	private Ingridient itemInHands;

	/// <summary>
	/// The order tables light up while something is held.
	/// </summary>
	public void GiveItemToHands(Ingridient item)
	{
		itemInHands = item;
		Debug.Log("In hands: " + item._name);
		GameManager.Instance.HighLightOrderTables(true);
	}

	public void ClearHands()
	{
		if (itemInHands != null)
		{
			Destroy(itemInHands.gameObject);
		}
		itemInHands = null;
		Debug.Log("Hands empty");
		GameManager.Instance.HighLightOrderTables(false);
	}

	// Player taps a station; the station itself gives or clears the hands
	public void Use(IUsable station)
	{
		if (station.CanUse(itemInHands))
		{
			station.Use(itemInHands);
		}
	}
}
