// The host's part, which Unity plays in the game: builds the Menu and Game scenes as their scene
// files would, then reads commands from standard input, one a line, and runs a frame after each.
//   Type.Method arg...   calls the method as a button does
//   wait S               runs S seconds of frames
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// The seconds of game time one frame advances; a wait is cut into steps of this size, and
	/// every command is followed by one such frame.
	/// </summary>
	const float frame = 0.1f;
	/// <summary>
	/// Lets reflection reach private and static members as well, so serialized private fields and
	/// private methods can be set or called.
	/// </summary>
	const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Keeps a second RegisterScenes call from adding the two scenes again.
	/// </summary>
	static bool registered;

	public static void Main()
	{
		// The scenes must be registered before the load is asked for; Engine.Frame calls
		// LoadPending first, so the Menu scene loads in that first frame.
		RegisterScenes();
		SceneManager.LoadSceneAsync("Menu");
		Engine.Frame(frame);
		string line;
		// Reads until input ends; each line is echoed, run and followed by a frame.
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void RegisterScenes()
	{
		if (registered)
			return;
		registered = true;
		SceneManager.AddScene("Menu", BuildMenu);
		SceneManager.AddScene("Game", BuildGame);
	}

	static void BuildMenu()
	{
		// One hidden loading panel is handed to both MenuManager and LoadingManager, so both
		// switch the same object.
		var loading = Obj("LoadingPanel", false);
		// One hidden panel per MenuManager.State, named after the state plus "Panel".
		var panels = Enum.GetValues<MenuManager.State>()
			.Select(s => new MenuManager.Panel { obj = new[] { Obj(s + "Panel", false) }, state = s }).ToArray();
		Add<MenuManager>(Obj("MenuUI"), "panels", panels, "loadingPanel", loading);
		Add<LoadingManager>(Obj("LoadingManager"), "loadingPanel", loading);
		Add<GameManager>(Obj("GameManager"), "moneyTexts", new[] { Label("MoneyText") });
		var oneAudience = Obj("OneAudience");
		Add<OneAudienceStart>(oneAudience);
		Add<OneAudienceUnity>(oneAudience);
	}

	static void BuildGame()
	{
		Add<LoadingManager>(Obj("LoadingManager"), "loadingPanel", Obj("LoadingPanel", false));
		// Panels are built in enum order, so panels[(int)state] is that state's panel; the
		// win/lose and receipt panels below are found this way.
		var panels = Enum.GetValues<UI_Game.State>()
			.Select(s => new UI_Game.Panel { obj = new[] { Obj(s + "Panel", false) }, state = s }).ToArray();
		Add<UI_Game>(Obj("GameUI"), "panels", panels);
		// Values go in name/value pairs: only Tomato is ordered, two orders are open at once, and
		// a round lasts 60 s.
		var orders = Add<OrderManager>(Obj("OrderManager"), "dishes", new[] { "Tomato" }, "ordersAtOnce", 2,
			"roundTime", 60f, "price", 10, "tip", 2, "penalty", 5);
		var winLose = Add<WinLosePanel>(panels[(int)UI_Game.State.winLose].obj[0],
			"stars", new[] { Obj("Star1", false), Obj("Star2", false), Obj("Star3", false) }, "title", Label("Title"),
			"completedText", Label("Completed"), "failedText", Label("Failed"), "rewardText", Label("Reward"),
			"tipText", Label("Tip"), "penaltyText", Label("Penalty"), "totalText", Label("Total"));
		var receipt = Add<ReceiptPanel>(panels[(int)UI_Game.State.receipt].obj[0],
			"nameText", Label("ReceiptDish"), "timerText", Label("ReceiptTime"));
		Add<GameManager>(Obj("GameManager"), "orderManager", orders, "winlosePanel", winLose, "receiptPanel", receipt,
			"moneyTexts", new[] { Label("MoneyText") });
		Add<PlayerController>(Obj("Player"));
		// Each item's prefab is a scene object carrying an Ingridient whose _name equals the
		// item's, plus a sprite of the same name.
		var items = new[] { "Tomato", "Cheese", "Bread" }.Select(n => new ItemsDB.Item
			{ _name = n, prefab = Add<Ingridient>(Obj(n), "_name", n).gameObject, sprite = new Sprite { name = n } }).ToArray();
		Add<ItemsDB>(Obj("ItemsDB"), "items", items);
		foreach (var item in items)
		{
			// The storage's object name is lower-cased, e.g. "StorageOf_tomato", while its
			// ingridientName keeps the item's own case.
			var storage = Add<Storage>(Obj("StorageOf_" + item._name.ToLower()), "ingridientName", item._name);
			Add<IngridientCanvas>(Obj(item._name + "Canvas"), "storage", storage,
				"icon", Add<Image>(Obj(item._name + "Icon")), "countText", Label(item._name + "Count"));
		}
		Add<Trash>(Obj("Trash"), "trashSound", "trash");
		Add<OrderTable>(Obj("OrderTable"), "orderManager", orders, "highlightObject", Obj("OrderTableHighlight", false));
		// Range(1, 2) gives two slots, on objects Slot1 and Slot2.
		Add<ServingTableVisualization>(Obj("ServingTable"), "ingridients", Enumerable.Range(1, 2)
			.Select(i => new ServingTableVisualization.IngridientsOnTable { slotTransform = Obj("Slot" + i).transform }).ToArray());
		Add<StoveVisualization>(Obj("Stove"), "workParticle", Add<ParticleSystem>(Obj("StoveFire")),
			"burnParticle", Add<ParticleSystem>(Obj("StoveSmoke")));
		Add<WashVisualization>(Obj("Wash"), "workParticle", Add<ParticleSystem>(Obj("WashWater")),
			"burnParticle", Add<ParticleSystem>(Obj("WashSteam")));
	}

	static GameObject Obj(string name, bool active = true)
	{
		var go = new GameObject(name);
		// While a scene is being built, SetActive only records the flag; a hidden object's
		// components get no Awake or OnEnable until it is shown.
		go.SetActive(active);
		return go;
	}

	static Text Label(string name)
	{
		return Add<Text>(Obj(name));
	}

	// A component with the [SerializeField] values its scene file holds, set as the engine does
	static T Add<T>(GameObject go, params object[] values) where T : Component
	{
		// The values alternate between a field name and its value. When Engine.waiting is set
		// during a scene build, Awake is held back until the build ends, so the fields set here
		// are in place by then.
		T component = go.AddComponent<T>();
		for (int i = 0; i < values.Length; i += 2)
			Field(typeof(T), (string)values[i]).SetValue(component, values[i + 1]);
		return component;
	}

	static FieldInfo Field(Type type, string name)
	{
		// Looks in the type and then in each base type, so a serialized field declared in a base
		// class is found as well.
		return type.GetField(name, all) ?? Field(type.BaseType, name);
	}

	public static void Run(string line)
	{
		Console.WriteLine("> " + line);
		// Echoes the line, runs it, prints any error instead of stopping, and always ends with one
		// more frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (words.Length > 1 && words[0] == "wait")
			{
				// For example, "wait 0.25" runs frames of 0.1, 0.1 and about 0.05 s, after which
				// Run adds its usual 0.1 s frame.
				for (float left = float.Parse(words[1], CultureInfo.InvariantCulture); left > 0f; left -= frame)
					Engine.Frame(Math.Min(frame, left));
			}
			else if (words.Length > 0)
			{
				Call(words[0], words.Skip(1).ToArray());
			}
		}
		catch (Exception e)
		{
			// Invoke wraps an exception thrown inside the called method, so the inner one's
			// message is shown when present.
			Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
		}
		Engine.Frame(frame);
	}

	// A static method directly, else on what the type's static Instance gives, else on the
	// scene's object of that type
	static void Call(string command, string[] args)
	{
		// The split is at the last dot: "UI_Game.Pause" gives type "UI_Game" and method "Pause",
		// and a dotted full type name also works.
		int dot = command.LastIndexOf('.');
		string typeName = command.Substring(0, dot), methodName = command.Substring(dot + 1);
		// Searches the assembly that holds GameManager for a short or full type name; First throws
		// when none matches.
		Type type = typeof(GameManager).Assembly.GetTypes().First(t => t.Name == typeName || t.FullName == typeName);
		object target = null;
		// With no static method of that name, the target is the type's static Instance if it has
		// one, else the first active scene object of that type; the type becomes the target's
		// runtime type so its methods are searched.
		if (!type.GetMethods(all).Any(m => m.Name == methodName && m.IsStatic))
		{
			target = type.GetProperty("Instance", all)?.GetValue(null) ?? Object.FindObjectOfType(type);
			type = target.GetType();
		}
		// Overloads are tried in reflection order, and the first whose parameter count fits and
		// whose arguments all parse is called.
		foreach (var method in type.GetMethods(all).Where(m => m.Name == methodName))
		{
			var parameters = method.GetParameters();
			// For a method (string a, int b = 0), one or two arguments fit; a missing optional
			// argument takes its default value.
			if (args.Length > parameters.Length || args.Length < parameters.Count(p => !p.IsOptional))
				continue;
			object[] values;
			try
			{
				values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
			}
			catch (Exception)
			{
				// An argument that does not parse moves on to the next overload instead of failing
				// the command.
				continue;
			}
			method.Invoke(target, values);
			return;
		}
		// Reached only when no overload fit the arguments.
		throw new MissingMethodException(command);
	}

	// A comma list gives a List<string>; a scene type names the scene object that holds it
	static object Parse(string arg, Type type)
	{
		// For example, "Tomato,Cheese" becomes a list of "Tomato" and "Cheese".
		if (type == typeof(List<string>))
			return arg.Split(',').ToList();
		if (type.IsEnum)
			return Enum.Parse(type, arg);
		// The argument names an active scene object, and its first component of the parameter type
		// is passed; for example, an IUsable parameter given "OrderTable" gets that object's
		// component implementing IUsable.
		if (type.IsInterface || typeof(Component).IsAssignableFrom(type))
			return GameObject.Find(arg).GetComponent(type) ?? throw new ArgumentException(arg);
		// Numbers and other simple types use the invariant culture, so "1.5" reads the same on
		// every machine.
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}
}
