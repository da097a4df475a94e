/*
 * Works as an ingredient dispenser: a player with empty hands receives a new instance of the
 * stored ingredient, and a player holding a matching one puts it back. Names are compared in
 * lowercase with spaces removed.
 */
using UnityEngine;

public class Storage : MonoBehaviour, IUsable
{
	private IngridientCanvas canvas;
	
	[SerializeField]
	public string ingridientName = "null";
	
	// Use this for initialization
	private void Awake()
	{
		// Normalized once so CanUse compares like with like; "Green Pepper" becomes "greenpepper".
		ingridientName = ingridientName.ToLower().Replace(" ", string.Empty);
	}
	
	public void SetCanvas(IngridientCanvas canv)
	{
		canvas = canv;
		canvas.Initialize(ItemsDB.Instance.GetIngridientSprite(ingridientName), 0, true);
		canvas.UpdateCanvas();
	}
	
	/// <summary>
	/// Empty hands are always accepted; a held item must match by normalized name, and a storage
	/// named "empty" accepts no held item.
	/// </summary>
	public bool CanUse(Ingridient item)
	{
		if (item != null)
		{
			if (item._name.ToLower().Replace(" ", string.Empty) == ingridientName && ingridientName != "empty") 
				return true;
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public Ingridient Use(Ingridient item)
	{
		if (item == null)
		{
			GameObject ingridientObj = Instantiate(ItemsDB.Instance.GetIngridientItem(ingridientName));
			PlayerController.Instance.GiveItemToHands(ingridientObj.GetComponent<Ingridient>());
			return ingridientObj.GetComponent<Ingridient>();
		}
		else
		{
			// Putting an item back only clears the hands; no count is kept.
			PlayerController.Instance.ClearHands();
			return null;
		}
	}
	
	/// <summary>
	/// Editor hook that renames the object after its ingredient, using the name as typed, since
	/// Awake has not normalized it yet.
	/// </summary>
	private void OnValidate()
	{
		if (ingridientName != "null")
		{
			this.gameObject.name = "StorageOf_" + ingridientName;
		}
	}
}
