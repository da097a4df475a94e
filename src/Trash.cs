/*
 * Discards whatever the player holds: it accepts any non-null ingredient, clears the hands and
 * plays the sound named in the inspector.
 */
using UnityEngine;

public class Trash : MonoBehaviour, IUsable
{
	[SerializeField]
	private string trashSound;
	
	// Use this for initialization
	private void Awake()
	{
	
	}

	public bool CanUse(Ingridient ingridient)
	{
		return ingridient != null;
	}

	public Ingridient Use(Ingridient ingridient)
	{
		PlayerController.Instance.ClearHands();
		if (trashSound != string.Empty)
		{
			// An unknown clip name only logs an error through AudioManager.
			AudioManager.PlaySound(trashSound);
		}
		return null;
	}
}
