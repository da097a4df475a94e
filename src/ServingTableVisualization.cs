/*
 * Mirrors a list of ingredient names onto fixed table slots by rebuilding each slot's model
 * whenever the slots change.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ServingTableVisualization : InstrumentVisualization
{
	[Serializable]
	public class IngridientsOnTable
	{
		public string _name;
		public Transform slotTransform;
		public GameObject obj;
	}
	
	[SerializeField]
	private IngridientsOnTable[] ingridients;
	
	/// <summary>
	/// Clears every slot first, then gives the first slots.Count slots a new prefab instance placed
	/// at the slot's origin; names beyond the slot array are ignored. For example, 2 names on 4
	/// slots leave the last two slots empty.
	/// </summary>
	public override void SyncSlots(List<string> slots)
	{
		for (int i = 0; i < ingridients.Length; i++)
		{
			Destroy(ingridients[i].obj);
			ingridients[i]._name = string.Empty;
			
			if (slots.Count > i)
			{
				ingridients[i]._name = slots[i];
				
				ingridients[i].obj = Instantiate(ItemsDB.Instance.GetIngridientItem(ingridients[i]._name),
												ingridients[i].slotTransform, false);
				ingridients[i].obj.transform.localPosition = Vector3.zero;
			}
		}
	}
}
