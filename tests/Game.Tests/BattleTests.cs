using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static GameManager Manager() { return Scene.Find<GameManager>("GridGenerator"); }

	/// <summary>The example's battle on a smaller grid with no obstacles or terrain.</summary>
	static GameManager Open(int inSize, Action<GameManager> inChange = null)
	{
		Scene.Load("Battle", () =>
		{
			GameManager manager = Manager();
			manager._Objects.Clear();
			manager._HorizontalTiles = manager._VerticalTiles = inSize;
			if (inChange != null) inChange(manager);
		});
		return Manager();
	}

	/// <summary>A box over the one tile whose corner is at the point, with its obstacle or terrain info, taken onto the grid.</summary>
	static void Place(GameManager inManager, Vector3 inCorner, float inHeight, Action<GameObject> inInfo)
	{
		GameObject o = new GameObject("Placed");
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(2, inHeight, 1);
		box.center = new Vector3(1, inHeight / 2, 0.5f);
		o.transform.position = inCorner;
		inInfo(o);
		inManager.UpdateTiles(o.transform);
	}

	static Color ColorOf(UnitInfo inUnit) { return inUnit._Transform.GetComponent<MeshRenderer>().material.color; }

	static void PlayUntil(string inText)
	{
		for (int i = 0; i < 1500 && !Scene.Shows(inText); i++) EngineHost.Frame();
	}

	[Fact]
	public void StartBuildsTheGridPlacesObjectsAndSpawnsAndSelectsUnits()
	{
		Scene.Load("Battle");
		GameManager manager = Manager();
		List<GridTile> tiles = manager.pAllGridTiles;
		Assert.Equal(100, tiles.Count);
		Assert.All(tiles, t => Assert.NotNull(t._RefTileObject));
		Assert.Contains(tiles, t => !t._IsFree && t._ObstacleHeight == 2);
		Assert.Contains(tiles, t => t._MovementCost == 2);
		int lastUser = manager._UsersUnitInfoList[1]._UsedTile._GridTileIndex, firstEnemy = manager._EnemyUnitInfoList[1]._UsedTile._GridTileIndex;
		Assert.All(tiles.Take(lastUser).Concat(tiles.Skip(firstEnemy)), t => Assert.False(t._IsFree));
		Assert.Equal(Color.yellow, ColorOf(manager._UsersUnitInfoList[0]));
		Assert.Contains(tiles, t => t._RefTileObject.GetComponent<MeshRenderer>().material.color == manager._OneActionTileColor);
	}

	[Fact]
	public void ClickingAnotherUserUnitSelectsIt()
	{
		GameManager manager = Open(10);
		Scene.Click(manager._UsersUnitInfoList[1]._Transform.position);
		Assert.Equal(Color.yellow, ColorOf(manager._UsersUnitInfoList[1]));
		Assert.NotEqual(Color.yellow, ColorOf(manager._UsersUnitInfoList[0]));
	}

	[Fact]
	public void ClickingAReachableTileWalksThePathAndATileTooFarIsRefused()
	{
		GameManager manager = Open(10);
		UnitInfo knight = manager._UsersUnitInfoList[0];
		Scene.Click(manager.GetGridTilePosition(manager.GetGridTileFromXYIndex(2, 0)));
		EngineHost.Frames(40);
		Assert.Equal(20, knight._UsedTile._GridTileIndex);
		Assert.Equal(new Vector3(5, 0, 0.5f), knight._Transform.position);
		Assert.Equal(1, knight.pAttribute._ActionCount);
		Assert.True(Scene.Shows("Last Path Cost : 2"));

		Scene.Click(manager.GetGridTilePosition(manager.GetGridTileFromXYIndex(9, 0)));
		EngineHost.Frames(40);
		Assert.Equal(20, knight._UsedTile._GridTileIndex);
		Assert.Equal(1, knight.pAttribute._ActionCount);
	}

	[Fact]
	public void PickingTheWeaponAndClickingAnEnemyHitsItAndAKillSpawnsAnother()
	{
		GameManager manager = Open(3, m => m._EnemyUnits[0].GetComponent<UnitAttribute>()._Attribute._Health = 20);
		UnitInfo knight = manager._UsersUnitInfoList[0], archer = manager._UsersUnitInfoList[1];
		UnitInfo orc = manager._EnemyUnitInfoList[0], goblin = manager._EnemyUnitInfoList[1];
		Assert.False(Scene.Shows(" Weapon Bow"));
		Scene.Click(knight._Transform.position);
		Scene.Press(" Weapon Bow");
		Scene.Click(goblin._Transform.position);
		Assert.Equal(35, goblin.pAttribute._Health);
		Assert.Equal(35f / 60, goblin._Transform.GetComponent<HealthBar>()._HPBar.localScale.x, 3);
		Assert.Equal("-25", GameObject.Find("DamageText(Clone)").GetComponent<TextMesh>().text);
		Assert.NotNull(GameObject.Find("AttackLine(Clone)"));
		Assert.True(knight.pSelectedWeapon.pIsInCoolDown);

		Scene.Click(archer._Transform.position);
		Scene.Press(" Weapon Bow");
		Scene.Click(orc._Transform.position);
		Assert.True(orc._Transform == null);
		Assert.True(Scene.Shows("Enemies Killed 1"));
		Assert.Equal(2, manager._EnemyUnitInfoList.Count);
		Assert.DoesNotContain(orc, manager._EnemyUnitInfoList);
	}

	[Fact]
	public void EndTurnLetsTheEnemiesMoveAndAttackThenTheTurnComesBack()
	{
		GameManager manager = Open(7);
		int[] enemyTiles = manager._EnemyUnitInfoList.Select(e => e._UsedTile._GridTileIndex).ToArray();
		Scene.Press("End Turn");
		Assert.True(Scene.Shows("Current Turn is of Enemy"));
		Assert.False(Scene.Shows("End Turn"));
		PlayUntil("Current Turn is of User");
		Assert.True(Scene.Shows("Total Turns Done 2"));
		Assert.NotEqual(enemyTiles, manager._EnemyUnitInfoList.Select(e => e._UsedTile._GridTileIndex).ToArray());
		Assert.Contains(manager._UsersUnitInfoList, u => u.pAttribute._Health < u._Transform.GetComponent<UnitAttribute>()._Attribute._Health);
	}

	[Fact]
	public void GameOverShowsOnceNoUserUnitIsLeft()
	{
		GameManager manager = Open(3, m =>
		{
			m._UserUnits.RemoveAt(1);
			m._UserUnits[0].GetComponent<UnitAttribute>()._Attribute._Health = 1;
		});
		Scene.Press("End Turn");
		PlayUntil("GAME OVER");
		Assert.True(Scene.Shows("GAME OVER"));
		Assert.Empty(manager._UsersUnitInfoList);
	}

	[Fact]
	public void ReloadBuildsTheSceneAgain()
	{
		Scene.Load("Battle");
		GameManager manager = Manager();
		Scene.Press("Reload");
		Assert.True(manager == null);
		Assert.NotNull(Manager());
		Assert.Equal(2, Manager()._UsersUnitInfoList.Count);
	}

	[Fact]
	public void KeysPanTheCameraAndTheWheelChangesItsFieldOfView()
	{
		Scene.Load("Battle");
		Camera camera = Camera.main;
		Vector3 start = camera.transform.position;
		EngineHost.HoldKey(KeyCode.W, 30);
		EngineHost.HoldKey(KeyCode.D, 15);
		Assert.Equal(start + new Vector3(2, 0, 4), camera.transform.position);
		EngineHost.Scroll(1);
		Assert.Equal(60 + 50 / 30f, camera.fieldOfView, 3);
		EngineHost.Scroll(-1);
		Assert.Equal(60, camera.fieldOfView, 3);
	}

	[Fact]
	public void PathCostAddsTerrainWhenMovingButNotForAttackRange()
	{
		GameManager manager = Open(10);
		Place(manager, new Vector3(2, 0, 0), 0.2f, o => o.AddComponent<TerrainInfo>()._MovementCost = 2);
		GridTile from = manager.GetGridTileFromID(0), to = manager.GetGridTileFromID(20);
		List<GridTile> walk = manager.FindPath(from, to, false, true);
		Assert.Equal(3, walk.Last().G);
		Assert.DoesNotContain(walk, t => t._GridTileIndex == 10);
		Assert.Equal(2, manager.FindPath(from, to, true, false).Last().G);
	}

	[Fact]
	public void AnObstacleAsTallAsTheShooterBlocksTheRangedWeapon()
	{
		foreach (int height in new[] { 1, 3 })
		{
			GameManager manager = Open(3, m => m._UserUnits[0].GetComponent<UnitAttribute>()._Attribute._Height = height);
			Place(manager, new Vector3(2, 0, 1), 2, o => o.AddComponent<ObstacleInfo>()._Height = 2);
			Scene.Click(manager._UsersUnitInfoList[0]._Transform.position);
			Assert.Equal(height > 2, Scene.Shows(" Weapon Bow"));
		}
	}

	[Fact]
	public void AWeaponCoolsDownOverTheTurnsOfItsOwnSide()
	{
		UnitInfo unit = new UnitInfo();
		unit.Init(new Attribute { _MeshRenderer = new GameObject().AddComponent<MeshRenderer>(), _WeaponInfo = new List<WeaponInfo> { new WeaponInfo { _CoolDown = 2 } } }, 0);
		WeaponInfo weapon = unit.pAttribute._WeaponInfo[0];
		weapon.pIsInCoolDown = true;
		unit.ResetInfo(false);
		unit.ResetInfo(true);
		Assert.True(weapon.pIsInCoolDown);
		unit.ResetInfo(true);
		Assert.False(weapon.pIsInCoolDown);
	}

	[Fact]
	public void EnemiesTakeTheirHighestPriorityWeaponNotCoolingDown()
	{
		GameManager manager = Open(10);
		UnitInfo orc = manager._EnemyUnitInfoList[0], goblin = manager._EnemyUnitInfoList[1];
		orc.pAttribute._WeaponInfo.First(w => w._WeaponName == "Bow").pIsInCoolDown = true;
		Scene.Press("End Turn");
		Assert.Equal("Sword", orc.pSelectedWeapon._WeaponName);
		Assert.Equal("Bow", goblin.pSelectedWeapon._WeaponName);

		manager = Open(10);
		orc = manager._EnemyUnitInfoList[0];
		goblin = manager._EnemyUnitInfoList[1];
		orc.pAttribute._WeaponInfo.ForEach(w => { w._CoolDown = 2; w.pIsInCoolDown = true; });
		goblin.pAttribute._WeaponInfo.First(w => w._WeaponName == "Bow").pIsInCoolDown = true;
		manager._EnemyUnitInfoList.Add(new UnitInfo { _Transform = orc._Transform, _UsedTile = orc._UsedTile });
		manager._EnemyUnitInfoList[2].Init(new Attribute { _MeshRenderer = orc.pAttribute._MeshRenderer, _WeaponInfo = new List<WeaponInfo>() }, 9);
		Scene.Press("End Turn");
		Assert.Equal("Bow", orc.pSelectedWeapon._WeaponName);
		Assert.Equal("Sword", goblin.pSelectedWeapon._WeaponName);
		Assert.Null(manager._EnemyUnitInfoList[2].pSelectedWeapon);
	}

	[Fact]
	public void ARangedEnemyWithNoTileToRetreatToShootsFromWhereItStands()
	{
		GameManager manager = Open(2, m =>
		{
			m._HorizontalTiles = 1;
			m._UserUnits.RemoveAt(1);
			m._EnemyUnits.RemoveAt(1);
		});
		UnitInfo knight = manager._UsersUnitInfoList[0], orc = manager._EnemyUnitInfoList[0];
		Scene.Press("End Turn");
		PlayUntil("Current Turn is of User");
		Assert.Equal(1, orc._UsedTile._GridTileIndex);
		Assert.Equal(55, knight.pAttribute._Health);
	}

	[Fact]
	public void AMoveBudgetBelowOneStepReachesNoTile()
	{
		GameManager manager = Open(3);
		System.Threading.Tasks.Task<List<GridTile>> search = System.Threading.Tasks.Task.Run(() => manager.GetAvailablePathTiles(manager.GetGridTileFromID(4), 0.5f));
		Assert.True(search.Wait(5000));
		Assert.Null(search.Result);
	}

	[Fact]
	public void PlacementTriesAFreeTileAtRandomOnEachTry()
	{
		Scene.Load("Battle", () =>
		{
			GameManager manager = Manager();
			manager._HorizontalTiles = 1;
			manager._VerticalTiles = 2;
			manager._PlacementTries = 20;
			manager._UserUnits.Clear();
			manager._EnemyUnits.Clear();
			Transform below = EngineHost.Prefab(() =>
			{
				GameObject o = new GameObject("Below");
				BoxCollider box = o.AddComponent<BoxCollider>();
				box.size = new Vector3(2, 1, 1);
				box.center = new Vector3(1, 0.5f, -0.5f);
				o.AddComponent<ObstacleInfo>();
				return o;
			}).transform;
			manager._Objects = new List<ObjectData> { new ObjectData { _Object = below, _SpawnCount = 1 } };
		});
		Assert.NotNull(GameObject.Find("0"));
		Assert.False(Manager().GetGridTileFromID(0)._IsFree);
	}
}
