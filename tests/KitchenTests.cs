/*
 * Tests the kitchen: storages, the trash, the order table, the serving table's slots and the
 * stations' particles. The held item is read from PlayerController's non-public itemInHands field
 * by reflection, and each test starts from a freshly loaded Game scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KitchenTests
{
	static Ingridient Held()
	{
		return Play.Get<Ingridient>(PlayerController.Instance, "itemInHands");
	}

	[Fact]
	public void StoragesGiveAndTakeBackTheirIngredientAndTheTrashTakesAnything()
	{
		Play.Load("Game");
		Play.Run("PlayerController.Use StorageOf_tomato");
		var tomato = Held();
		Assert.Equal("Tomato", tomato._name);
		// Holding an ingredient lights up the order table.
		Assert.True(Play.Shown("OrderTableHighlight"));

		Play.Run("PlayerController.Use StorageOf_cheese");
		// A storage of another ingredient refuses the held tomato, which stays in hand.
		Assert.Same(tomato, Held());
		Play.Run("PlayerController.Use StorageOf_tomato");
		// The tomato's own storage takes it back and destroys it, so both references compare equal
		// to null and the highlight goes off.
		Assert.True(Held() == null && tomato == null);
		Assert.False(Play.Shown("OrderTableHighlight"));

		Play.Run("PlayerController.Use StorageOf_bread");
		Assert.Contains("Sound trash plays", Play.Run("PlayerController.Use Trash"));
		Assert.True(Held() == null);
		// Using the trash with empty hands plays no sound.
		Assert.DoesNotContain("Sound trash", Play.Run("PlayerController.Use Trash"));

		Assert.Same(ItemsDB.Instance.GetIngridientSprite("Tomato"), GameObject.Find("TomatoIcon").GetComponent<Image>().sprite);
	}

	[Fact]
	public void StorageNamesMatchWhateverTheirCaseAndSpacesButEmptyTakesNothing()
	{
		Play.Load("Game");
		var go = new GameObject("Storage");
		// The object stays inactive until the storage is added and named, then it is activated.
		go.SetActive(false);
		var storage = go.AddComponent<Storage>();
		storage.ingridientName = "Green Pepper";
		go.SetActive(true);
		var item = new GameObject("Item").AddComponent<Ingridient>();

		item._name = "green PEPPER";
		// The match ignores letter case.
		Assert.True(storage.CanUse(item));
		storage.ingridientName = "empty";
		item._name = "Empty";
		// A storage named "empty" accepts no item, even one named "Empty", while empty hands may
		// use any storage.
		Assert.False(storage.CanUse(item));
		Assert.True(storage.CanUse(null));
		// A partial name finds nothing: the lookup returns null.
		Assert.Null(ItemsDB.Instance.GetIngridientItem("Pepper"));
	}

	[Fact]
	public void OrderedDishesCompleteOrdersAndOthersAreRefused()
	{
		Play.Load("Game");
		Play.Run("PlayerController.Use StorageOf_tomato", "PlayerController.Use OrderTable");
		Assert.Equal(1, GameManager.Instance.orderManager.completedOrders);
		Assert.True(Held() == null);

		Play.Run("PlayerController.Use StorageOf_cheese");
		// A dish nobody ordered plays the wrongorder sound, completes nothing and still leaves the
		// hands empty.
		Assert.Contains("Sound wrongorder plays", Play.Run("PlayerController.Use OrderTable"));
		Assert.Equal(1, GameManager.Instance.orderManager.completedOrders);
		Assert.True(Held() == null);
		Assert.False(Play.Shown("OrderTableHighlight"));
	}

	[Fact]
	public void StationsShowTheirSlotsAndParticles()
	{
		Play.Load("Game");
		var table = GameObject.Find("ServingTable").GetComponent<ServingTableVisualization>();
		var slots = Play.Get<ServingTableVisualization.IngridientsOnTable[]>(table, "ingridients");
		// SyncSlots fills the slots in list order with clones parented to Slot1, Slot2 and so on.
		Play.Run("ServingTableVisualization.SyncSlots Tomato,Cheese,Bread");
		var first = slots[0].obj;
		Assert.Equal("Tomato(Clone)", first.name);
		Assert.Same(GameObject.Find("Slot2").transform, slots[1].obj.transform.parent);

		table.SyncSlots(new List<string> { "Bread" });
		// A new sync destroys the old clones and refills from the first slot.
		Assert.True(first == null && slots[1].obj == null);
		Assert.Equal("Bread", slots[0].obj.GetComponent<Ingridient>()._name);

		string output = Play.Run("StoveVisualization.StartWork", "StoveVisualization.StartWork", "StoveVisualization.EndWork",
			"WashVisualization.StartBurn", "WashVisualization.StartBurn", "WashVisualization.EndBurn", "WashVisualization.EndBurn");
		// Repeated starts start the particles once, and repeated ends stop them once.
		Assert.Equal(1, Play.Count(output, "StoveFire particles start"));
		Assert.Equal(1, Play.Count(output, "StoveFire particles stop"));
		Assert.Equal(1, Play.Count(output, "WashSteam particles start"));
		Assert.Equal(1, Play.Count(output, "WashSteam particles stop"));
	}
}
