// The example host's scenes, built in code the way the game's scene files set them up.
using System.Collections.Generic;
using KnowledgeAdventure;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// These names are the ones accepted on the command line and by the scene command.
		EngineHost.RegisterScene("Battle", Battle);
		EngineHost.RegisterScene("Puzzle", Puzzle);
		EngineHost.RegisterScene("Swim", Swim);
		EngineHost.RegisterScene("Farm", Farm);
		EngineHost.RegisterScene("TalentTree", TalentTree);
	}

	/// <summary>A camera looking down on a 10 by 10 grid, with two units a side, obstacles and rough ground.</summary>
	public static void Battle()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// With tiles 2 by 1 (see below), a 10 by 10 grid starting at the origin is 20 by 10, so x
		// 10 and z 5 are its middle.
		camera.transform.position = new Vector3(10, 20, 5);
		// A pitch of 90 degrees about x turns the camera to look straight down.
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<CamMove>();

		GameObject plane = new GameObject("SelectionPlane");
		BoxCollider planeCollider = plane.AddComponent<BoxCollider>();
		// With a height of 0.1 and a center 0.05 below the origin, the collider's top face lies at
		// y 0.
		planeCollider.size = new Vector3(1, 0.1f, 1);
		planeCollider.center = new Vector3(0, -0.05f, 0);

		GameManager manager = new GameObject("GridGenerator").AddComponent<GameManager>();
		// The highlight tile is a green box, 2 by 1 and almost flat.
		manager._GridTileHighlightObject = EngineHost.Prefab(() => Box("Tile", new Vector3(2, 0.01f, 1), Vector3.zero, Color.green));
		manager._SelectionPlane = plane.transform;
		// Friendly units have 120 and 80 health; enemies have 100 and 60.
		manager._UserUnits = new List<Transform> { Unit("Knight", UnitType.Friend, 120, Color.blue), Unit("Archer", UnitType.Friend, 80, Color.cyan) };
		manager._EnemyUnits = new List<Transform> { Unit("Orc", UnitType.Enemy, 100, Color.red), Unit("Goblin", UnitType.Enemy, 60, Color.magenta) };
		manager._DamageEffect = EngineHost.Prefab(() =>
		{
			GameObject damage = new GameObject("DamageText");
			damage.AddComponent<MeshRenderer>();
			damage.AddComponent<TextMesh>();
			damage.AddComponent<ShowDamage>();
			return damage;
		}).transform;
		manager._AttackDirection = EngineHost.Prefab(() =>
		{
			GameObject line = new GameObject("AttackLine");
			line.AddComponent<LineRenderer>();
			line.AddComponent<ShowAttackDirection>();
			return line;
		}).transform;
		Transform rock = EngineHost.Prefab(() =>
		{
			// The center (1, 1, 0.5) puts the box's corner at the object's origin, so the rock
			// spans 0 to 2 by 0 to 2 by 0 to 1. Its obstacle height is 2.
			GameObject o = Box("Rock", new Vector3(2, 2, 1), new Vector3(1, 1, 0.5f), Color.gray);
			o.AddComponent<ObstacleInfo>()._Height = 2;
			return o;
		}).transform;
		Transform mud = EngineHost.Prefab(() =>
		{
			// Mud spans 0 to 2 by 0 to 0.2 by 0 to 1 from its origin, and crossing it costs 2.
			GameObject o = Box("Mud", new Vector3(2, 0.2f, 1), new Vector3(1, 0.1f, 0.5f), Color.black);
			o.AddComponent<TerrainInfo>()._MovementCost = 2;
			return o;
		}).transform;
		// Six rocks and six mud patches are spawned.
		manager._Objects = new List<ObjectData> { new ObjectData { _Object = rock, _SpawnCount = 6 }, new ObjectData { _Object = mud, _SpawnCount = 6 } };
	}

	static GameObject Box(string inName, Vector3 inSize, Vector3 inCenter, Color inColor)
	{
		GameObject o = new GameObject(inName);
		// Each box gets its own material, so boxes differ only in the color passed in.
		o.AddComponent<MeshRenderer>().sharedMaterial = new Material { color = inColor };
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = inSize;
		box.center = inCenter;
		return o;
	}

	/// <summary>A unit with a melee and a ranged weapon and a health bar over it.</summary>
	static Transform Unit(string inName, UnitType inType, float inHealth, Color inColor)
	{
		return EngineHost.Prefab(() =>
		{
			// The unit cube's center is 0.5 up, so its base sits at y 0.
			GameObject unit = Box(inName, Vector3.one, new Vector3(0, 0.5f, 0), inColor);
			GameObject bar = new GameObject("HPBar");
			bar.transform.parent = unit.transform;
			// The health bar hangs 1.5 above the unit's origin and is scaled thin on y and z.
			bar.transform.localPosition = new Vector3(0, 1.5f, 0);
			bar.transform.localScale = new Vector3(1, 0.1f, 0.1f);
			unit.AddComponent<HealthBar>()._HPBar = bar.transform;
			// Each unit has two actions and two weapons: a sword with 40 damage and priority 1,
			// and a bow with 25 damage, range 6, retreat range 2 and cooldown 2.
			unit.AddComponent<UnitAttribute>()._Attribute = new Attribute
			{
				_MeshRenderer = unit.GetComponent<MeshRenderer>(), _Health = inHealth, _Type = inType, _Height = 1, _ActionCount = 2,
				_WeaponInfo = new List<WeaponInfo>
				{
					new WeaponInfo { _WeaponName = "Sword", _Damage = 40, _Priority = 1 },
					new WeaponInfo { _WeaponName = "Bow", _CoolDown = 2, _Damage = 25, _Priority = 2, _Range = 6, _RetreatRange = 2 },
				},
			};
			return unit;
		}).transform;
	}

	/// <summary>Puzzle level 2 in play, with the level progress, the console and its cheats.</summary>
	public static void Puzzle()
	{
		CTLevelProgress progress = new GameObject("PfCTLevelProgress").AddComponent<CTLevelProgress>();
		// The two hints name items 8001 and 8002.
		progress._CraftTraptionsHintData = new[] { new CraftTraptionsHintData { _ItemID = 8001 }, new CraftTraptionsHintData { _ItemID = 8002 } };
		progress.pCurrentLevel = 2;
		new GameObject("PfIMGLevelManager").AddComponent<IMGLevelManager>();
		GameObject console = new GameObject("PfKAConsole");
		console.AddComponent<KAConsole>();
		// The console object carries both the generic console and the puzzle's cheat console.
		console.AddComponent<CraftTraptionsConsole>();
	}

	/// <summary>The avatar on the shore, a swim trigger at the water's edge, the water and the hidden swim prompt.</summary>
	public static void Swim()
	{
		// The avatar's base sits at y 0, and it stands at x -5, outside both trigger volumes.
		GameObject avatar = Box("PfAvatar", new Vector3(1, 2, 1), new Vector3(0, 1, 0), Color.white);
		avatar.transform.position = new Vector3(-5, 0, 0);
		avatar.AddComponent<AvAvatar>();
		// With a width of 8 and a center at x 6, the zone spans x 2 to 10. The trigger below spans
		// x 0 to 3, so the two overlap from 2 to 3.
		UWSwimmingZone zone = Trigger("SwimZone", new Vector3(8, 2, 3), new Vector3(6, 1, 0)).AddComponent<UWSwimmingZone>();
		UWSwimmingCSM prompt = new GameObject("PfUiSwimmingCSM").AddComponent<UWSwimmingCSM>();
		prompt._Visible = false;
		UWSwimmingTrigger trigger = Trigger("SwimTrigger", new Vector3(3, 2, 3), new Vector3(1.5f, 1, 0)).AddComponent<UWSwimmingTrigger>();
		trigger._UWSwimZone = zone;
		// The trigger reaches the zone and the prompt only through these two fields.
		trigger._UWSwimCSM = prompt;
	}

	static GameObject Trigger(string inName, Vector3 inSize, Vector3 inCenter)
	{
		GameObject o = new GameObject(inName);
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = inSize;
		box.center = inCenter;
		// As a trigger, the collider reports entry rather than blocking movement.
		box.isTrigger = true;
		return o;
	}

	/// <summary>
	/// The farm seen from above: two wells and a crop on a grid of six cells, the water tutorial, the
	/// avatar with its toolbar, and the console.
	/// </summary>
	public static void Farm()
	{
		// The account is seeded before any farm component is added, so anything these components
		// read from the server already exists.
		SeedFarmAccount();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// The cells lie at x 0, 2 and 4 and z 0 and 2, so x 2 and z 1 is their middle.
		camera.transform.position = new Vector3(2, 10, 1);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.AddComponent<Camera>();

		GameObject toolbar = new GameObject("PfUiToolbar");
		// The avatar has no renderer. The toolbar is handed over so that AvAvatar.SetUIActive can
		// show or hide it.
		new GameObject("PfAvatar").AddComponent<AvAvatar>()._Toolbar = toolbar;

		FarmGridManager grid = new GameObject("PfFarmGridManager").AddComponent<FarmGridManager>();
		for (int i = 0; i < 6; i++)
			grid._Cells.Add(new FarmGridCell { _Position = new Vector3(i % 3 * 2, 0, i / 3 * 2), _IsUnlocked = i < 5 });

		FarmWaterTutorial tutorial = new GameObject("PfFarmWaterTutorial").AddComponent<FarmWaterTutorial>();
		tutorial._TutorialKeyName = "FarmWaterTutorial";
		// "Activate" matches the event FarmItem sends on a click, and "Refill" matches the action
		// name FarmItem passes on when that action is chosen.
		tutorial._TutSteps = new[]
		{
			new TutorialStep { _Name = "Wells", _Text = "Your wells give water to your crops." },
			new TutorialStep { _Name = "ClickWell", _Text = "Click a well.", _WaitForEvent = "Activate" },
			new TutorialStep { _Name = "Refill", _Text = "Choose Refill to fill it up for gems.", _WaitForEvent = "Refill" },
			new TutorialStep { _Name = "Done", _Text = "Well done!" },
		};

		FarmManager farm = new GameObject("PfFarmManager").AddComponent<FarmManager>();
		farm._RoomID = "Farm";
		farm._WaterTutorial = tutorial.gameObject;
		farm._GridManager = grid;

		// Position IDs 1 and 2 match the positions seeded on the server.
		Well("PfWell01", 1, new Vector3(0, 0, 0));
		Well("PfWell02", 2, new Vector3(2, 0, 0));
		// The crop stands at x 4, on the third cell of the first row.
		GameObject crop = Box("PfCrop", new Vector3(1.5f, 0.5f, 1.5f), new Vector3(0, 0.25f, 0), Color.green);
		crop.transform.position = new Vector3(4, 0, 0);
		crop.AddComponent<ObClickable>();
		FarmItem cropItem = crop.AddComponent<FarmItem>();
		// The crop has no context data, so its menu shows the widget name Harvest.
		cropItem._MenuItems = new[] { "Harvest" };

		GameObject console = new GameObject("PfKAConsole");
		console.AddComponent<KAConsole>();
		console.AddComponent<FarmConsole>();
	}

	/// <summary>A well that fills one unit each 5 seconds, up to 3 at farm rank 1 and 5 at rank 2.</summary>
	static void Well(string inName, int inPositionID, Vector3 inPosition)
	{
		GameObject o = Box(inName, new Vector3(1.5f, 1, 1.5f), new Vector3(0, 0.5f, 0), Color.blue);
		o.transform.position = inPosition;
		o.AddComponent<ObClickable>();
		WellFarmItem well = o.AddComponent<WellFarmItem>();
		// Item 7001 is the store item seeded with a speed-up cost of 5 and 5 uses.
		well._ItemID = 7001;
		well._UserItemPositionID = inPositionID;
		// ApplyRank picks the rate for the farm rank: up to 3 uses at rank 1 and 5 at rank 2. The
		// seeded rank is 2.
		well._StateDetails = new List<ItemStateDetail> { new ItemStateDetail { _CriteriaReplenishable = new ItemStateCriteriaReplenishable
		{
			ApplyRank = true,
			ReplenishableRates = new List<ReplenishableRate> { new ReplenishableRate { Rank = 1, Rate = 5, MaxUses = 3 }, new ReplenishableRate { Rank = 2, Rate = 5, MaxUses = 5 } },
		} } };
		// The inventory ID is 100 plus the position, so the two wells get 101 and 102.
		well._Stages = new[] { new FarmItemStage { _UserItemState = new UserItemState { CommonInventoryID = 100 + inPositionID }, _SpeedUpCost = 5 } };
		well._MenuItems = new[] { "Refill", "Pack Away", "Destroy" };
		// Status has context data but no menu entry.
		well._ContextData = new[] { Context("Refill"), Context("Pack Away"), Context("Destroy"), Context("Status") };
	}

	/// <summary>
	/// The display name is the same text as the name.
	/// </summary>
	static ContextData Context(string inName) { return new ContextData { _Name = inName, _DisplayName = new LocaleString(inName) }; }

	/// <summary>
	/// The farm player's account on the game server stand-in, set up on the first visit: farm rank 2,
	/// 20 gems, the store and plant tutorials played, and two wells placed, one full.
	/// </summary>
	static void SeedFarmAccount()
	{
		// An existing position 1 means the account is already seeded, so later loads keep the
		// server state.
		if (GameServer.GetPosition(1) != null)
			return;
		GameServer.SetRank((int)RankingType.FARM, 2);
		GameServer.AddGems(20);
		GameServer.SetTutorialComplete("FarmStoreTutorial", true);
		GameServer.SetTutorialComplete("FarmPlantTutorial", true);
		GameServer.AddStoreItem(7001, new GameServer.StoreItem { SpeedUpCost = 5, MaxUses = 5 });
		// Well 1 has 1 use and was last changed 12 seconds ago, which covers two whole 5-second
		// steps. Well 2 is full at 5.
		GameServer.AddPosition(new GameServer.ItemPosition { ID = 1, ItemID = 7001, Room = "Farm", Uses = 1, LastModified = GameServer.Now.AddSeconds(-12) });
		GameServer.AddPosition(new GameServer.ItemPosition { ID = 2, ItemID = 7001, Room = "Farm", Uses = 5, LastModified = GameServer.Now });
	}

	/// <summary>
	/// The sanctuary with the player's teen dragon out and the journal, whose Talents button opens the
	/// talent tree. The first visit sets up the pet on the game server stand-in.
	/// </summary>
	public static void TalentTree()
	{
		// The pet is created only on the first visit, and it becomes the current pet.
		if (GameServer.GetPet(1) == null)
		{
			GameServer.SavePet(new GameServer.Pet { ID = 1, Name = "Ember", PetTypeID = 1, Stage = (int)RaisedPetStage.TEEN });
			GameServer.CurrentPetID = 1;
		}
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 2, -6);
		camera.AddComponent<Camera>();

		GameObject dragon = Box("Ember", new Vector3(1, 1, 2), new Vector3(0, 0.5f, 0), Color.red);
		foreach (string skill in new[] { "Fire Blast", "Inferno", "Second Wind", "Swift" })
			new GameObject(skill).transform.parent = dragon.transform;
		SanctuaryManager sanctuary = new GameObject("PfSanctuaryManager").AddComponent<SanctuaryManager>();
		sanctuary._CurPetInstance = dragon.AddComponent<SanctuaryPet>();
		// Instantiate appends "(Clone)" to the name, so the plain name is set back.
		Object.Instantiate(Resources.Load("PfUiJournal")).name = "PfUiJournal";
	}
}
