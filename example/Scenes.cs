// The two scenes, built as Unity would load them from the scene files: every object that the
// scripts find by tag or name or read through a scene field (shared/RESOURCES.md, section 2).
// Screen-space UI positions are in pixels of a 1280 x 720 screen.
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Every object is built in code, in an order later steps rely on: GameObject.Find, GetChild
/// indices and button indices all depend on what was created before them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// SetParent with false keeps the new object's local values, so a fresh child sits exactly on
	/// its parent. The active flag is applied last. Children added under an inactive object are
	/// inactive in the hierarchy, and Host.Named lists them after active objects of the same name.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sets the world position at ground height, whatever the parent's position is. For example,
	/// DeerWalk ends up at (5, 0, 5) even though it sits under DeerArea.
	/// </summary>
	static GameObject At(GameObject go, float x, float z) { go.transform.position = new Vector3(x, 0f, z); return go; }

	/// <summary>
	/// Marks the collider as a trigger, so Physics.Simulate reports its contacts. Pairs where
	/// neither object has a trigger are skipped.
	/// </summary>
	static T Trigger<T>(GameObject go) where T : Collider { T c = go.AddComponent<T>(); c.isTrigger = true; return c; }

	/// <summary>
	/// A top-level, tagged trigger cube, 4 high. BoxCollider halves the size, so size 6 at unit
	/// scale spans 3 each way on x and z and 2 up and down.
	/// </summary>
	static GameObject Zone(string name, string tag, float x, float z, float size)
	{
		var go = At(Obj(name, null, tag), x, z);
		Trigger<BoxCollider>(go).size = new Vector3(size, 4f, size);
		return go;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Host.Screen prints every Filled image as a "fill" line, so each bar made here shows up in
	/// screen output.
	/// </summary>
	static Image Fill(string name, Transform parent)
	{
		Image i = Obj(name, parent).AddComponent<Image>();
		i.type = Image.Type.Filled;
		return i;
	}

	static RectTransform Rect(string name, Transform parent, float w, float h)
	{
		RectTransform r = Obj(name, parent).AddComponent<RectTransform>();
		r.sizeDelta = new Vector2(w, h);
		return r;
	}

	// A bar of segments, each a CanvasGroup that VolumeSetting lights.
	static GameObject Bar(string name, Transform parent, int segments)
	{
		GameObject bar = Obj(name, parent);
		// The segments are named Segment0 to Segment(n-1), each with its own CanvasGroup.
		for (int i = 0; i < segments; i++) Obj("Segment" + i, bar.transform).AddComponent<CanvasGroup>();
		return bar;
	}

	public static void MainMenu()
	{
		Transform canvas = Obj("Canvas").AddComponent<Canvas>().transform;
		var init = Obj("initManager").AddComponent<initManager>();
		init.MainMenu = Obj("MainMenu", canvas);
		Label("Play", init.MainMenu.transform, "Play");
		// DailyReward starts inactive, so Host.Screen does not print its label until something
		// turns it on.
		init.DailyReward = Obj("DailyReward", canvas, null, false);
		Label("Reward", init.DailyReward.transform, "Daily Reward");
		init.MenuWolf = Obj("Wolf").AddComponent<Animator>();
	}

	public static void GamePlay()
	{
		// ------------------------------------------------------------ world
		GameObject terrain = Obj("Terrain");
		GameObject start = Obj("PlayerStart");
		var weather = Obj("UniStormSystemEditor", null, "UniStorm").AddComponent<UniStormMobileWeatherSystem_C>();

		// Camera.main takes the first active MainCamera-tagged object with an enabled Camera.
		// skyCam and GroundCam are untagged, so this camera is the only candidate.
		GameObject cam = At(Obj("Main Camera", null, "MainCamera"), 0f, -8f);
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>();
		var touch = cam.AddComponent<TouchCamera>();
		Obj("skyCam").AddComponent<Camera>();
		Obj("GroundCam").AddComponent<Camera>();
		GameObject nightVision = Obj("NightVisionEffect");
		nightVision.AddComponent<AdvancedNightVision.DemoAdvancedNightVision>().enabled = false;
		Obj("MiniMapCamera").AddComponent<MoveWithCamera>().FollowObject = cam.transform;

		string[] areas = { "StagArea", "EagleArea", "DeerArea", "RabbitArea", "GazelleArea", "wilddogArea", "ElephantArea", "CROCODILEArea", "FoxArea", "FoxArea1", "FoxArea2", "LeopardArea", "PolarBearArea", "WolfArea", "SeagullArea", "CougerArea", "GoatArea" };
		// The areas sit on a circle of radius 100, 0.37 radians apart. Area 0 is at (100, 0, 0)
		// and area 1 at about (93.2, 0, 36.2). The 17th is at 5.92 radians, short of a full turn,
		// so no two areas coincide.
		for (int i = 0; i < areas.Length; i++) At(Obj(areas[i], null, "Area"), 100f * Mathf.Cos(i * 0.37f), 100f * Mathf.Sin(i * 0.37f));
		// GameObject.Find needs the loop above to have created DeerArea first.
		At(Obj("DeerWalk", GameObject.Find("DeerArea").transform), 5f, 5f);
		Trigger<SphereCollider>(At(Obj("Cub Area", null, "Area"), -10f, -10f)).radius = 5f;

		string[] denNames = { "Pride Rocks", "Big Rocks", "Ancient Rocks" };
		for (int i = 0; i < 3; i++)
		{
			// Dens are named DenArea2 to DenArea4 at x = -30, 0 and 30 with z = 30. Their DenID
			// runs from "1" to "3", one below the number in the object name.
			DenScript den = Zone("DenArea" + (i + 2), "DenArea", 30f * (i - 1), 30f, 6f).AddComponent<DenScript>();
			den.DenID = (i + 1).ToString();
			den.DenName = denNames[i];
			Obj("DenLabel", den.transform).AddComponent<CameraFacingBillboard>();
		}
		Zone("Water", "Water", 0f, -30f, 8f);
		Zone("SneakArea", "SneakArea", 30f, -30f, 8f);
		Zone("Graveyard", "Graveyard", -30f, -30f, 8f);
		Zone("JumpPosition", "JumpPosition", 60f, 0f, 4f);
		Zone("ElectricAttackPickup", "ElectricAttack", 0f, 60f, 2f);
		Zone("PowerAttackPickup", "PowerAttack", 10f, 60f, 2f);
		string[] weathers = { "SnowTrigger", "RainTrigger", "WeatherChange" };
		// These three zones get no tag. They line up at x = -60, at z = 0, 20 and 40.
		for (int i = 0; i < 3; i++) Zone(weathers[i], null, -60f, 20f * i, 6f).AddComponent<WeatherChanger>();
		GameObject log = At(Obj("WoodLog"), 60f, 30f);
		// The log's box is not a trigger, so Simulate only reports it when it meets some trigger.
		log.AddComponent<BoxCollider>();
		log.AddComponent<Rigidbody>().isKinematic = true;
		log.AddComponent<WoodLogController>();
		// The AI range travels with the camera, so it stays around the fox.
		GameObject range = Obj("AIRange", cam.transform);
		Trigger<SphereCollider>(range).radius = 40f;
		range.AddComponent<ActiveObjectInRange>();

		// The animals wake only after the fox exists (PlyerSaveData turns AllAnimals on).
		GameObject animals = Obj("AllAnimals", null, null, false);
		var spots = new[] { new Vector3(10f, 0f, 15f), new Vector3(-12f, 0f, 15f), new Vector3(15f, 0f, -10f), new Vector3(-15f, 0f, 5f), new Vector3(20f, 0f, 5f) };
		string[] kinds = { "Deer", "Rabbit", "Stag", "Fox", "Fox" };
		for (int i = 0; i < kinds.Length; i++)
		{
			// SetParent keeps the world position by default, so each animal stays at its spot.
			// Children 0 to 4 are Deer, Rabbit, Stag, Fox and Fox, in array order.
			var animal = (GameObject)Object.Instantiate(Resources.Load("FOXNPC/" + kinds[i]), spots[i], Quaternion.identity);
			animal.name = kinds[i];
			animal.transform.SetParent(animals.transform);
		}
		// Two fruits to eat or store, named as the fruit quest and the eat marker read them.
		foreach (Vector3 spot in new[] { new Vector3(6f, 0f, -6f), new Vector3(-6f, 0f, 8f) })
			((GameObject)Object.Instantiate(Resources.Load(Constants.FruitObject), spot, Quaternion.identity)).name = "Fruit";
		animals.transform.GetChild(0).GetComponent<Charactor>().WalkAreaName = "DeerArea";
		// The vixen keeps Unity's name for a second copy, so she has no area to respawn at.
		animals.transform.GetChild(4).name = "Fox (1)";
		animals.transform.GetChild(4).GetComponent<Controller>().isFemale = true;
		// Herd is added after the five animals, so it becomes child 5 and leaves indices 0 to 4
		// unchanged. The leader is the Deer and the secondary leader the Stag.
		GameObject herd = Obj("Herd", animals.transform);
		var formation = herd.AddComponent<GroupFormation>();
		formation.agentGroup = animals;
		formation.leader = animals.transform.GetChild(0).gameObject;
		var behaviour = herd.AddComponent<Behaviour>();
		behaviour.agentGroup = animals;
		behaviour.leader = formation.leader;
		behaviour.secondaryLeader = animals.transform.GetChild(2).gameObject;

		// ------------------------------------------------------------ UI
		Transform canvas = Obj("Canvas").AddComponent<Canvas>().transform;
		Transform hud = Obj("InGameHud", canvas, "InGameHud").AddComponent<RectTransform>();
		Obj("PlayerStatsArea", hud).AddComponent<RectTransform>();

		GameObject top = Obj("TopStats", hud);
		var selection = top.AddComponent<PlayerSelectionSystem>();
		top.AddComponent<CanvasGroup>();
		// Its clip fades the bars in when the tutorial reaches them.
		top.AddComponent<Animator>().EntryClip = () => top.GetComponent<CanvasGroup>().alpha = 1f;
		var bars = new Image[4];
		string[] barNames = { "Speed", "Health", "Hunger", "Thirst" };
		// Each bar frame gets a disabled Animator and its own CanvasGroup. The bars array keeps
		// the order Speed, Health, Hunger, Thirst, which the four assignments below depend on.
		for (int i = 0; i < 4; i++)
		{
			GameObject frame = Obj(barNames[i] + "Bar", top.transform);
			frame.AddComponent<Animator>().enabled = false;
			frame.AddComponent<CanvasGroup>();
			bars[i] = Fill(barNames[i], frame.transform);
		}
		selection.Speed = bars[0]; selection.Health = bars[1]; selection.Hunger = bars[2]; selection.Thirst = bars[3];

		GameObject stats = Obj("Stats", hud);
		stats.AddComponent<CanvasGroup>();
		Label("Level", stats.transform, "Lvl : 1");
		var xpText = Label("XpText", stats.transform);
		var xpFill = Fill("XpFill", stats.transform);

		GameObject controls = Obj("Controlls", hud);
		controls.AddComponent<CanvasGroup>();
		controls.AddComponent<ControllerUi>();
		Transform c = controls.transform;
		// Order matters: UIReferenceManager takes the first name that contains the one asked for.
		string[] buttonNames = { "Eat", "Drink", "Mate", "Pee", "Sleep", "Sneak", "Sprint", "Grab", "JoinClan", "DenStats", "Storage", "StorageButton", "BloodSplash", "ClawSplash1", "ClawSplash2", "ClawSplash3", "NightVision", "ElectricAttack", "PowerAttack" };
		// Sprint and the two attacks are always shown; the rest wait for their trigger zones.
		var buttons = buttonNames.Select(n => Obj(n, c, null, n == "Sprint" || n.EndsWith("Attack")).AddComponent<Image>()).ToArray();
		// The indices below follow buttonNames: 0 Eat, 1 Drink, 6 Sprint, 9 DenStats, 10 Storage,
		// and 17 and 18 for the two attacks. Reordering the names breaks them. Under the
		// first-match lookup, "Storage" finds Storage before StorageButton.
		GameObject eat = buttons[0].gameObject;
		Fill("FillAmount", eat.transform);
		Obj("Icon1", eat.transform).AddComponent<Image>();
		Obj("Icon2", eat.transform).AddComponent<Image>();
		Fill("FillAmount", buttons[1].transform);
		GameObject denStats = buttons[9].gameObject;
		Label("DenText", denStats.transform);
		GameObject storage = buttons[10].gameObject;
		// Each slot gets a Count label starting at "0". Exactly one of Fruit or Meat is true on
		// each Storage.
		storage.tag = "StoragePanel";
		foreach (string food in new[] { "Fruit", "Meat" })
		{
			GameObject slot = Obj(food, storage.transform);
			Label("Count", slot.transform, "0");
			var store = slot.AddComponent<Storage>();
			store.Fruit = food == "Fruit";
			store.Meat = food == "Meat";
		}
		var power = controls.AddComponent<CurrentPower>();
		// Skip(17) leaves only ElectricAttack and PowerAttack. Each gets a Button, a hidden lock
		// image and a Count label, and both powers start unlocked.
		foreach (Image special in buttons.Skip(17))
		{
			special.gameObject.AddComponent<Button>();
			Obj("lock", special.transform, null, false).AddComponent<Image>();
			Label("Count", special.transform);
		}
		power.ElectricAttack = power.PowerAttack = true;
		power.ElectricAttackButton = buttons[17].GetComponent<Button>();
		power.PowerAttackButton = buttons[18].GetComponent<Button>();
		GameObject joystick = Obj("Joystick", c);
		GameObject attack = Obj("Attack", c);
		GameObject pounce = Obj("JumpAttack", c);
		GameObject foxIcon = Obj("FoxIcon", c);
		GameObject questButton = Obj("QuestButton", c);
		// The box covers the whole 1280 x 720 screen and is centred on it. At unit scale a touch
		// at (1280, 720) maps to the local point (640, 360), measured from the screen centre.
		RectTransform touchBox = Rect("TouchBox", hud, 1280f, 720f);
		touchBox.position = new Vector3(640f, 360f, 0f);
		touch.TouchBox = touchBox;

		GameObject clock = Obj("Clock", hud);
		var clockUi = clock.AddComponent<ClockUniStorm>();
		clockUi.ClockText = Label("ClockText", clock.transform);
		clockUi.DateText = Label("DateText", clock.transform);
		clockUi.WeatherText = Label("WeatherText", clock.transform);
		clockUi.TempText = Label("TempText", clock.transform);

		GameObject tutorial = Obj("Tutorial", canvas, "TutorialManager");
		var tutor = tutorial.AddComponent<TutorialManager>();
		tutor.setObjectActive = new[] { joystick, buttons[6].gameObject, touchBox.gameObject, attack, pounce, top, foxIcon };
		foreach (GameObject step in tutor.setObjectActive) if (!step.GetComponent<Animator>()) step.AddComponent<Animator>();
		tutor.OtherObjectActive = new[] { questButton };
		tutor.MenuTutorial = Obj("MenuTutorial", canvas);
		tutor.TutorialPanel = Obj("TutorialPanel", tutorial.transform).AddComponent<Image>();
		tutor.TutorialPanelText = Obj("TutorialText", tutor.TutorialPanel.transform).AddComponent<TextMeshProUGUI>();

		// ------------------------------------------------------------ the in-game menu (Escape closes it)
		GameObject menu = Obj("InGameMenu", canvas, "LoadingUi", false);
		var mainMenu = menu.AddComponent<MainMenu>();
		mainMenu.MenuPanel = Obj("MenuPanel", menu.transform);
		mainMenu.ShopPanel = Obj("ShopPanel", menu.transform);
		Transform panel = mainMenu.MenuPanel.transform;

		GameObject pride = Obj("Pride", panel);
		pride.AddComponent<Pride>();
		// Four member slots, each with a CanvasGroup, a Name label and four filled bars handed to
		// its PrideStats.
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = Obj("Member" + i, pride.transform);
			slot.AddComponent<CanvasGroup>();
			var member = slot.AddComponent<PrideStats>();
			member.Name = Label("Name", slot.transform);
			member.PlayerStats.Speed = Fill("Speed", slot.transform);
			member.PlayerStats.Health = Fill("Health", slot.transform);
			member.PlayerStats.Hunger = Fill("Hunger", slot.transform);
			member.PlayerStats.Thirst = Fill("Thirst", slot.transform);
		}

		GameObject quests = Obj("Quests", panel);
		var questStats = quests.AddComponent<QuestStats>();
		var missions = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Missions are named Mission1 to Mission3. Prize and Number sit one level down, under
			// Data.
			missions[i] = Obj("Mission" + (i + 1), quests.transform);
			Label("Discription", missions[i].transform);
			GameObject data = Obj("Data", missions[i].transform);
			Label("Prize", data.transform);
			Label("Number", data.transform);
		}
		questStats.Mission1 = missions[0]; questStats.Mission2 = missions[1]; questStats.Mission3 = missions[2];

		GameObject evolvePanel = Obj("Evolve", panel);
		var evolve = evolvePanel.AddComponent<Evolve>();
		evolve.EvolveText = Label("EvolveText", evolvePanel.transform);
		evolve.EvolveValue = Label("EvolveValue", evolvePanel.transform);
		var stat = new VolumeSetting[3];
		string[] statNames = { "Agility", "Dexterity", "Vitality" };
		// Each stat row has Evolve set, a 20-segment bar and a Cost label.
		for (int i = 0; i < 3; i++)
		{
			GameObject row = Obj(statNames[i], evolvePanel.transform);
			stat[i] = row.AddComponent<VolumeSetting>();
			stat[i].Evolve = true;
			stat[i].FillBar = Bar("Bar", row.transform, 20);
			stat[i].UpgradText = Label("Cost", row.transform);
		}
		evolve.AgilityVolume = stat[0]; evolve.DexterityVolume = stat[1]; evolve.VitalityVolume = stat[2];

		GameObject settings = Obj("Settings", panel);
		settings.AddComponent<VolumeSetting>().FillBar = Bar("VolumeBar", settings.transform, 20);

		GameObject colours = Obj("ColorPicker", panel);
		var picker = colours.AddComponent<ColorPicker>();
		picker.SetColor = Obj("Preview", colours.transform).AddComponent<Image>();

		GameObject mapPanel = Obj("MapPanel", panel);
		RectTransform scroll = Rect("MapScroll", mapPanel.transform, 600f, 400f);
		scroll.gameObject.AddComponent<ScrollRect>();
		var map = mapPanel.AddComponent<LevelMap>();
		map.TerrainObject = terrain.transform;
		// The 1000 x 1000 map is larger than its 600 x 400 scroll view, so only part of it is in
		// view at once.
		map.Map = Rect("MapImage", scroll, 1000f, 1000f);
		map.PlayerBlip = Rect("PlayerBlip", map.Map, 20f, 20f);
		Rect("ViewCone", map.PlayerBlip, 20f, 40f);
		// Every public RectTransform field of LevelMap whose name contains "blip" in any case,
		// except PlayerBlip, gets its own 10 x 10 rect named after the field on the map. A new
		// field of that kind is filled in here without any change to this code.
		foreach (var field in typeof(LevelMap).GetFields().Where(f => f.FieldType == typeof(RectTransform) && f.Name.ToLower().Contains("blip") && f.Name != "PlayerBlip"))
			field.SetValue(map, Rect(field.Name, map.Map, 10f, 10f));

		GameObject shop = mainMenu.ShopPanel;
		shop.AddComponent<Store>().TotalGems = Label("TotalGems", shop.transform);

		// ------------------------------------------------------------ managers
		GameObject manager = Obj("LevelManager", null, "LevelManager");
		// PlyerSaveData is handed the inactive AllAnimals root along with the start point.
		var save = manager.AddComponent<PlyerSaveData>();
		save.PlayerStartPosition = start.transform;
		save.AllAnimals = animals;
		var level = manager.AddComponent<LevelManager>();
		level.XpText = xpText;
		level.XpFill = xpFill;
		level.DenStats = denStats;
		manager.AddComponent<QualitySetting>();

		GameObject refs = Obj("References");
		refs.AddComponent<QuestManager>().QuestButton = questButton;
		var effects = refs.AddComponent<EffectReferance>();
		effects.Effects = new[] { Obj("DustStorm", null, null, false) };
		effects.NightVision = nightVision;
		// Huds lists controls and stats only, so TopStats is left out of that list. The four
		// sprites carry nothing but their names.
		var ui = refs.AddComponent<UIReferenceManager>();
		ui.Buttons = buttons;
		ui.Huds = new[] { controls, stats };
		ui.MainMenuReferance = menu;
		ui.SpriteStates = new[] { "sprint-p", "sprint-up", "electric-attack-p", "electric-attack-up" }.Select(n => new Sprite { name = n }).ToArray();
	}
}
