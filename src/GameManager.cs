using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : GridGenerator {

	public List<ObjectData> _Objects = new List<ObjectData>();
	public int 				_PlacementTries = 2;          //Based off span count, object placement on the grid tile is attempted this many tries
																//Or the total loop is determined by,  _SpawnCount x tries.
																//_SpawnCount (defined in inspector)
	public Transform 		_DamageEffect;
	public Transform 		_AttackDirection;

	public Transform 		_SelectionPlane;
	public List<Transform> 	_UserUnits;
	public List<Transform> 	_EnemyUnits;

	public List<UnitInfo> 	_UsersUnitInfoList  = new List<UnitInfo>();
	public List<UnitInfo> 	_EnemyUnitInfoList  = new List<UnitInfo>();

	public float			 _MaxMovementCost = 3;      //This is the max movement of 3 tiles per action.
	public Color			 _OneActionTileColor = Color.white;
	public Color			 _TwoActionTileColor = Color.gray;
	int 					 mPathIndex = 0;            //Holds the index of the tile in mPath list being traversed. 
	GridTile				 mAvatarUsedTile;           //Holds the current tile on which the avatar is.

    List<GridTile>			 mPath = new List<GridTile>();
	float 					 mPathCost;
	bool					 mCanTraversePath = false;
	float					 mTime = 0;
	int						 mUnitId = -1;
	TurnStatus 				 mTurnStatus = TurnStatus.User;
	UnitInfo				 mCurrentInfo;
	GridTile 				 mNextTile = null;
	List<UnitInfo> 			 mPendingMoveAction = new List<UnitInfo>();
	List<UnitInfo> 			 mPendingAttackAction = new List<UnitInfo>();
	int 					 mEnemiesKilled = 0;
	int 					 mTotalTurns = 0;

	protected override void Start () {
		base.Start ();

		HighlightUnlockedGridTiles (true);
		AdjustSelectionPlaneCollider ();
		//Place Objects on the Map
		PlaceObjects ();

		//Load User Units
		for (int i=0; i<_UserUnits.Count; ++i) {
			SpawnUnit (_UserUnits [i], _UsersUnitInfoList, GetFirstFreeTile());
		}

		//Load Enemy Units
		for (int i=0; i<_EnemyUnits.Count; ++i) {
			SpawnUnit (_EnemyUnits [i], _EnemyUnitInfoList, GetLastFreeTile());
		}
		//Setting user avatar initially on the 
		if (mTurnStatus == TurnStatus.User && _UsersUnitInfoList.Count > 0){
			mCurrentInfo = _UsersUnitInfoList [0];
			mCurrentInfo.SetColor ();
			HighlightWalkableArea ();
		}
	}

	void SpawnNewEnemy(){
		SpawnUnit(_EnemyUnits[UnityEngine.Random.Range(0,_EnemyUnits.Count)], _EnemyUnitInfoList, GetLastFreeTile());
	}

	void SpawnUnit(Transform unit, List<UnitInfo>listToUpdate, GridTile spawnTile ){
		if (unit!= null){
			Transform 	l_UnitRef = Instantiate (unit, Vector3.zero, Quaternion.identity) as Transform;
			UnitAttribute l_UnitAttribute = l_UnitRef.GetComponent<UnitAttribute> ();

			l_UnitAttribute._Attribute._UnitID = ++mUnitId;
			UnitInfo info = new UnitInfo ();
			info._Transform = l_UnitRef;
			info.Init (l_UnitAttribute._Attribute, l_UnitAttribute._Attribute._UnitID);      
			info._UsedTile = spawnTile;
			info._UsedTile._IsFree = false;

			info._Transform.position = new Vector3 (info._UsedTile._GridTileRect.center.x, info._Transform.position.y, info._UsedTile._GridTileRect.center.y);
			listToUpdate.Add (info);
		}
	}

	void AdjustSelectionPlaneCollider(){
		BoxCollider l_BoxCollider = _SelectionPlane.GetComponent<BoxCollider> ();

		if (l_BoxCollider != null) {
			l_BoxCollider.size = new Vector3 (_TileWidth * _HorizontalTiles, l_BoxCollider.size.y, _TileLength * _VerticalTiles);
			l_BoxCollider.center = new Vector3(l_BoxCollider.size.x/2, l_BoxCollider.center.y, l_BoxCollider.size.z/2);
		}
	}//This method initialise the Collider property of the selection plane , so collider is available the full size of the the grids.

    public void PlaceObjects()
    {
		int l_PlacedCount = 0;
        foreach (ObjectData data in _Objects)
        {
			for (int i = 0; i < data._SpawnCount; ++i) {
				List<GridTile> l_FreeTiles = GetFreeGridTiles 		    ( );

				if (l_FreeTiles.Count > 0 && data._Object != null) {
					bool     l_FoundSuitablePlacement= false;
					Transform l_RefObject 			 = Instantiate(data._Object, Vector3.zero, Quaternion.identity) as Transform;

					// Each try tests a free tile picked at random over the whole list (Random.Range
					// with int arguments excludes the upper bound, Count).
					for (int j = 0; j < _PlacementTries; ++j) {
						int l_RandomIndex     			 = UnityEngine.Random.Range (0, l_FreeTiles.Count);
						GridTile l_RandomFreeTile        = l_FreeTiles[l_RandomIndex];
						l_RefObject.position = new Vector3 (l_RandomFreeTile._GridTileRect.xMin, l_RefObject.position.y, l_RandomFreeTile._GridTileRect.yMin);
						if (CanPlaceItem (l_RefObject.gameObject)) {
							l_FoundSuitablePlacement = true;
							UpdateTiles (l_RefObject);
							// Each placed object is named by a running count across all ObjectData
							// entries, so with two entries of 3 and 2 placements the names run 0
							// to 4.
							l_RefObject.name = l_PlacedCount.ToString ();
							l_PlacedCount++;
							break;
						}                               
					}	

					// An object instantiated for a failed placement is destroyed so it does not
					// stay at the origin.
					if (!l_FoundSuitablePlacement){
						Destroy(l_RefObject.gameObject);
					}			
				}
			}
        }
    }

	public bool IsActionAvailable(){
		int l_ActionCount = 0;
		if (mTurnStatus == TurnStatus.User) {
			foreach (UnitInfo info in _UsersUnitInfoList) {
				l_ActionCount += info.pAttribute._ActionCount;
			}
		}

		if (mTurnStatus == TurnStatus.Enemy) {
			foreach (UnitInfo info in _EnemyUnitInfoList) {
				l_ActionCount += info.pAttribute._ActionCount;
			}
		}

		return l_ActionCount > 0;
	}

	public void UpdateWeaponStatus(UnitInfo unit, List<UnitInfo> targetUnitList){	
		foreach(WeaponInfo info in unit.pAttribute._WeaponInfo ){
			info.pCanUse = false;
			foreach (UnitInfo eInfo in targetUnitList) {
				if (info._Range > 0) {
					List<GridTile> path = FindPath (mCurrentInfo._UsedTile, eInfo._UsedTile, true, false);
					float	       l_RangedPointToTarget = 0;

					if (path != null ) {
						l_RangedPointToTarget = path[path.Count-1].G;

						if (l_RangedPointToTarget <= info._Range && IsTargetFreeFromObstacles(mCurrentInfo, eInfo)) {
							info.pCanUse = true;
							break;
						}
					}
				} else 
              
					//See if the target is in front or back of the current unit.
                    if (IsNeighbouringTile(unit._UsedTile,eInfo._UsedTile ) != null) {
					    info.pCanUse = true;
					    break;
				    } 
			}
		}
	}


	//Each frame update is called directly to see if current avatar is on the move, per avatar should call the following
	//1. IsActionAvailable - This is a must in each frame, so the game knows when to switch to another enemy avatar or users avatar.
	//2. GetMovementTargets - This sets the ultimate goal for any unit to move to, once the weapon is finalised [If possible attack].
	//3. GetAttackTarget - If enemies are around then it checks for closest avatar and is within his weapon arc.
	protected override void Update () {
		//SET TARGET FOR ENEMIES
		if (!mCanTraversePath && mTurnStatus == TurnStatus.Enemy) {
			if (mPendingMoveAction.Count > 0) {
				mCurrentInfo = mPendingMoveAction [0];

				if (mCurrentInfo.pAttribute._ActionCount > 0) {
					//MOVE ONLY IF THE PATH IS REACHABLE
					if (mCurrentInfo != null && mCurrentInfo.pPendingPath != null) {
						// Actions charged are the path cost divided by the per-action budget and
						// rounded up; with _MaxMovementCost 3, a cost of 4 takes 2 actions and a
						// cost of 3 takes 1.
						mCurrentInfo.pAttribute._ActionCount -= ((int)Mathf.Ceil (mCurrentInfo.pPendingPath[mCurrentInfo.pPendingPath.Count -1].G / _MaxMovementCost));
						mPath 			  = mCurrentInfo.pPendingPath;
						mCanTraversePath  = true;
						mTime			  = 0;
						mPathIndex 		  = 0;
						// The unit is dequeued only once its move is started, so the next Update
						// waits for mCanTraversePath to clear before taking the next pending move.
						mPendingMoveAction.RemoveAt (0);
					}
				} else {
					mPendingMoveAction.RemoveAt (0);
				}
			} else if (mPendingAttackAction.Count > 0) {
				//ADD INTERVAL BETWEEN PLAYER ATTACKS
				mTime += Time.deltaTime;
				// Enemy attacks are spaced at least 0.6 seconds apart; mTime is shared with path
				// traversal, which is why it is reset when a move starts.
				if (mTime >= 0.6f) {
					mTime = 0;
					//ATTACK AND UPDATE THE STATUS
					UnitInfo l_UnitInfo = mPendingAttackAction [0];

					// The attacker stays at the head of the queue while it can still attack, and
					// is removed only when it runs out of actions, its weapon cools down, or
					// either unit is gone.
					if (l_UnitInfo.pAttribute._ActionCount > 0 && !l_UnitInfo.pSelectedWeapon.pIsInCoolDown && l_UnitInfo._Transform != null && l_UnitInfo._AttackUnit._Transform != null) {
						UpdateDamageInfo (l_UnitInfo, l_UnitInfo._AttackUnit);
						Transform l_RefAttackIndicatorCombat = Instantiate (_AttackDirection, l_UnitInfo._Transform.position, _AttackDirection.rotation) as Transform;
						l_RefAttackIndicatorCombat.GetComponent<ShowAttackDirection> ().ShowAttack (l_UnitInfo._Transform.position, l_UnitInfo._AttackUnit._Transform.position,  l_UnitInfo.GetColor());
						l_RefAttackIndicatorCombat = Instantiate (_DamageEffect, l_UnitInfo._AttackUnit._Transform.position, _DamageEffect.rotation) as Transform;
						l_RefAttackIndicatorCombat.GetComponent<ShowDamage> ().ShowDamageEffect (l_UnitInfo.pSelectedWeapon._Damage);
						if (l_UnitInfo._AttackUnit.pAttribute._Health <= 0) {
							Destroy (l_UnitInfo._AttackUnit._Transform.gameObject);
							l_UnitInfo._AttackUnit._UsedTile._IsFree = true;
							// A user unit killed here is destroyed and removed, but the enemy kill
							// counter is not changed and no replacement is spawned.
							_UsersUnitInfoList.Remove (mPendingAttackAction [0]._AttackUnit);
						}
					} else {
						mPendingAttackAction.RemoveAt (0);
					}
				} 
			} else {
				if (IsActionAvailable()) {
					//UPDATE THE ENEMY WEAPONS STATUS
					SetEnemyWeapon(true);					

					// The turn ends only when no enemy can move or attack; GetEnemyMovementTargets
					// runs first and, when it queues moves, attacks are not planned until a later
					// frame.
					if (!GetEnemyMovementTargets()  && !GetEnemyAttackTarget()) {
						ToggleTurn();	
					}

				} else {
					//IF NO ACTIONS ARE AVAILABLE THEN SWITCH THE TURN TO USER.
					ToggleTurn ();
				}
			}
		}

		base.Update ();

		Ray l_Ray           = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit l_Hit;

		//Handles click press only if the nothing is moving on the selected grid ( mCanTraversePath = false).
		if (!mCanTraversePath && Input.GetMouseButtonDown (0)) {
			if (Physics.Raycast (l_Ray, out l_Hit)) {
				//CLICK ON AVATAR WE NEED TO SET THE AVATAR AND SHOW THE TILES SURROUNDING HIM FOR AVAILABLE MOVEMENT
				UnitAttribute l_LinkAttribute = l_Hit.transform.GetComponent<UnitAttribute> ();

				//CLICKED ON AVATAR
				if (l_LinkAttribute != null && l_LinkAttribute._Attribute != null) {

					//Change the avatar if none of these conditions are satisfied
					//1. Current Avatar is not null
					//2. New Click avatar is not same as current avatar[ Eanbles the current avatar to perform attack or movement]
					//3. New Click avatar is of type USER , so he will get the present focus.
					if (mTurnStatus == TurnStatus.User ) {
						// The old avatar's highlight is reset only when a different friendly unit
						// is clicked, so a click on an enemy keeps the current avatar selected.
						if (mCurrentInfo != null && l_LinkAttribute._Attribute._UnitID != mCurrentInfo.pAttribute._UnitID && l_LinkAttribute._Attribute._Type == UnitType.Friend) {
							mCurrentInfo.ResetColor ();
						}

						//CLICK ONLY IF THE ACTION IS AVAILABLE
						if (IsActionAvailable()) {
							//WE CLICKED ON USER AVATAR
							//1. FIND THE MOST SUITABLE AVAILABLE USER AVATAR
							if (l_LinkAttribute._Attribute._Type == UnitType.Friend) {
								foreach (UnitInfo info in _UsersUnitInfoList) {
									if (l_LinkAttribute._Attribute._UnitID == info.pAttribute._UnitID) {
										mCurrentInfo = info;
										mCurrentInfo.SetColor ();	
										UpdateWeaponStatus (mCurrentInfo, _EnemyUnitInfoList);
										ResetHighlightedWalkableArea ();
										HighlightWalkableArea ();
										break;
									}
								}
							}

							//ATTACK IF AVAILABLE, SO GO THROUGH EACH ENEMY AVATAR TO FIND ONE WITHIN CURRENT AVATARS RANGE IN THE WEAPON ARC
							if (mCurrentInfo != null && mCurrentInfo.pAttribute._Type == UnitType.Friend && l_LinkAttribute._Attribute._Type == UnitType.Enemy  && mCurrentInfo.pSelectedWeapon != null 
								&& !mCurrentInfo.pSelectedWeapon.pIsInCoolDown && mCurrentInfo.pAttribute._ActionCount > 0) {
								foreach (UnitInfo infoEnemy in _EnemyUnitInfoList) {
									if (l_LinkAttribute._Attribute._UnitID == infoEnemy.pAttribute._UnitID && AttackUnit (mCurrentInfo, infoEnemy)) {
										UpdateDamageInfo (mCurrentInfo, infoEnemy);
										Transform l_RefAttackIndicatorPlayer = Instantiate (_AttackDirection, infoEnemy._Transform.position, _AttackDirection.rotation) as Transform;
										l_RefAttackIndicatorPlayer.GetComponent<ShowAttackDirection> ().ShowAttack (mCurrentInfo._Transform.position, infoEnemy._Transform.position, mCurrentInfo.GetColor());
										l_RefAttackIndicatorPlayer = Instantiate (_DamageEffect, infoEnemy._Transform.position, _DamageEffect.rotation) as Transform;
										l_RefAttackIndicatorPlayer.GetComponent<ShowDamage> ().ShowDamageEffect (mCurrentInfo.pSelectedWeapon._Damage);
										UpdateWeaponStatus (mCurrentInfo, _EnemyUnitInfoList);
										if (infoEnemy.pAttribute._Health <= 0) {
											Destroy (infoEnemy._Transform.gameObject);
											mEnemiesKilled++;
											infoEnemy._UsedTile._IsFree = true;
											_EnemyUnitInfoList.Remove (infoEnemy);
											// Each kill spawns a replacement enemy on the last
											// free tile, so the enemy count stays the same while
											// kills rise.
											SpawnNewEnemy();
											// The break is required because the list was changed
											// by Remove and SpawnNewEnemy, and continuing the
											// foreach would throw.
											break;
										}
									}
								}
							}

							if (!IsActionAvailable()) {
								ToggleTurn();
							}
						}
					}


				} else {
					//CLICK ON ONE OF THE AVAILABLE ADJACENT TILES ONLY  
					GridTile 		 l_GridTile = GetGridTilefromPoint(l_Hit.point);

					if (l_GridTile != null) {
						ResetHighlightedWalkableArea ();

						if (mCurrentInfo != null && mCurrentInfo.pAttribute._ActionCount > 0) {
							mPath = FindPath (mCurrentInfo._UsedTile, l_GridTile, false, true);

							if (mPath != null && mPath.Count > 0) {
								mPathCost = mPath [mPath.Count - 1].G;

								// A move is allowed only when the remaining actions can pay for
								// it; with 2 actions and a budget of 3, a path cost of up to 6 is
								// accepted.
								if (mPathCost <= (_MaxMovementCost*mCurrentInfo.pAttribute._ActionCount)) {
									mCurrentInfo.pAttribute._ActionCount -= ((int)Mathf.Ceil (mPathCost/_MaxMovementCost));
									mCanTraversePath = true;
									mTime = 0;
									mPathIndex = 0;
								}                     
							}
						}
					}
				}
			}
		}

		if (mCanTraversePath) {  
			// Time is scaled by 3, so each step to the next tile completes in about a third of a
			// second.
			mTime += Time.deltaTime*3; //3 x real speed.
			if (mCurrentInfo != null && mNextTile!= null) {
				// Lerp runs from the current, already moved position, so the unit eases into the
				// tile centre and is not moved at a constant speed.
				mCurrentInfo._Transform.position = Vector3.Lerp (mCurrentInfo._Transform.position, new Vector3 (mNextTile._GridTileRect.center.x, mCurrentInfo._Transform.position.y, mNextTile._GridTileRect.center.y), mTime);
			}

			if (mTime >= 1) {
				mTime = 0;
				mPathIndex++;

				//New Tile
				if (mPathIndex < mPath.Count) {
					// mNextTile stays null during the first step, so index 0, which is the start
					// tile, is never lerped to; movement begins at mPath[1].
					mNextTile = mPath [mPathIndex];
				}

				//Reset the current tile and assign to the final tile the avatar will be on.
				if (mPathIndex == mPath.Count) {
					if (mCurrentInfo != null) {
						mCurrentInfo._UsedTile._IsFree = true;
						// The unit's tile is looked up by index from the last visited tile, and
						// only then marked occupied, after the old tile was freed.
						mCurrentInfo._UsedTile = GetGridTileFromID (mNextTile._GridTileIndex);
						mCurrentInfo._UsedTile._IsFree = false;
					}
					mPath.Clear ();
					ResetHighlightedWalkableArea ();
					HighlightWalkableArea ();
					mCanTraversePath = false;
					mNextTile = null;
					UpdateWeaponStatus(mCurrentInfo, _EnemyUnitInfoList);
					if (!IsActionAvailable()) {
						ToggleTurn();
					}
				}
			}
		}	
	}

	void HighlightWalkableArea(){		
		if (mCurrentInfo == null || mCurrentInfo.pAttribute._Type == UnitType.Enemy) {
			return;
		}

		// G values from this search are left on the tiles and drive the colouring below;
		// ResetHighlightedWalkableArea zeroes them again.
		List<GridTile> l_WalkablePoints = GetAvailablePathTiles (mCurrentInfo._UsedTile, mCurrentInfo.pAttribute._ActionCount*_MaxMovementCost);

		if (l_WalkablePoints == null) {
			return;
		}

		foreach (GridTile tile in l_WalkablePoints) {
			Material l_Material = tile._RefTileObject.GetComponent<MeshRenderer> ().material;

			// Tiles reachable with one action get the first colour; tiles that need more actions
			// get the second.
			if (tile.G <= _MaxMovementCost) {
				l_Material.color    = _OneActionTileColor;
			} else {			
				l_Material.color    = _TwoActionTileColor;
			}
		}
	}


	void ResetHighlightedWalkableArea(){
		foreach (GridTile tile in pAllGridTiles) {
			Material l_Material = tile._RefTileObject.GetComponent<MeshRenderer> ().material;
			// G is also reset to zero here, so this must run before any search that reads G from a
			// clean grid.
			tile.G 		 	    = 0;
			l_Material.color    = _DefaultTileColor;
		}
	}

	bool AttackUnit(UnitInfo fromUnitInfo, UnitInfo attackTargetInfo){
		if (attackTargetInfo._Transform != null && fromUnitInfo._Transform != null) {
			//Ranged Weapon
			if  ( fromUnitInfo.pSelectedWeapon != null && fromUnitInfo.pSelectedWeapon._Range > 0) {
				List<GridTile> path = FindPath (fromUnitInfo._UsedTile, attackTargetInfo._UsedTile, true, false);
				// Range is measured as path cost in the mode selected by FindPath's third
				// argument, not as straight-line distance.
				if (path != null && path [path.Count - 1].G <= fromUnitInfo.pSelectedWeapon._Range) {
					return IsTargetFreeFromObstacles (fromUnitInfo , attackTargetInfo);
				}
			} else {
				// Melee needs the target on a neighbouring tile.
				return (IsNeighbouringTile (attackTargetInfo._UsedTile, fromUnitInfo._UsedTile) != null);
			}
		}	
		return false;
	}

	bool IsTargetFreeFromObstacles(UnitInfo fromUnitInfo , UnitInfo attackTargetInfo){
		RaycastHit[] 	l_Hits		= null;
		Vector3			l_HitPoint  = Vector3.zero;
		Vector3			l_From		= fromUnitInfo._Transform.position;
		// The ray goes from a low point on the attacker up to height 1 over the target.
		l_From.y = 0.2f;
		Vector3			l_To		= attackTargetInfo._Transform.position;
		l_To.y   = 1;

		l_Hits  = Physics.RaycastAll (l_From, l_To-l_From);

		foreach (RaycastHit hit in l_Hits) {
			// If the target collider is never hit, l_HitPoint stays at the world origin and the
			// distance is measured to that point.
			if (hit.transform == attackTargetInfo._Transform) {
				l_HitPoint = hit.point;
			}
		}

		float l_Distance = Vector3.Distance (fromUnitInfo._Transform.position, l_HitPoint);
		foreach (RaycastHit hit in l_Hits) {
			if (Vector3.Distance(fromUnitInfo._Transform.position, hit.point) < l_Distance) {
				ObstacleInfo l_ObstacleInfo = hit.transform.GetComponent<ObstacleInfo> ();
				// An obstacle blocks the shot only when it lies nearer than the target and is at
				// least as tall as the shooting unit.
				if (l_ObstacleInfo != null && fromUnitInfo.pAttribute._Height <= l_ObstacleInfo._Height) {
					return false;
				}
			}
		}
		return true;
	}

	bool IsTargetFreeFromObstacles(float unitHeight,GridTile fromTile, UnitInfo attackTargetInfo){
		RaycastHit[] 	l_Hits		= null;
		Vector3			l_HitPoint  = Vector3.zero;
		// This form tests line of sight from a tile the unit has not reached yet, using its
		// height; the ray runs from height 1 down to 0.2 at the target.
		Vector3			l_From		= new Vector3(fromTile._GridTileRect.center.x, 1, fromTile._GridTileRect.center.y);
		Vector3			l_To		= attackTargetInfo._Transform.position;
		l_To.y   = 0.2f;

		l_Hits  = Physics.RaycastAll (l_From, l_To-l_From);

		foreach (RaycastHit hit in l_Hits) {
			if (hit.transform == attackTargetInfo._Transform) {
				l_HitPoint = hit.point;
			}
		}

		float l_Distance = Vector3.Distance (l_From, l_HitPoint);
		foreach (RaycastHit hit in l_Hits) {
			if (Vector3.Distance(l_From, hit.point) < l_Distance) {
				ObstacleInfo l_ObstacleInfo = hit.transform.GetComponent<ObstacleInfo> ();
				if (l_ObstacleInfo != null && unitHeight <= l_ObstacleInfo._Height) {
					return false;
				}
			}
		}
		return true;
	}

	void UpdateDamageInfo(UnitInfo fromUnitInfo, UnitInfo attackTargetInfo){
		if (fromUnitInfo!= null && attackTargetInfo != null ) {
			// One attack always costs one action and puts the selected weapon into cooldown.
			fromUnitInfo.pAttribute._ActionCount--;
			fromUnitInfo.pSelectedWeapon.pIsInCoolDown = true;
			attackTargetInfo.pAttribute._Health -= fromUnitInfo.pSelectedWeapon._Damage;
			attackTargetInfo.UpdateHealthStatus ();
		}
	}

	bool GetEnemyMovementTargets(){
		mPendingMoveAction.Clear ();

		foreach (UnitInfo info in _EnemyUnitInfoList) {
			bool  l_FoundRetreatPath = false;

			float l_PathCost		 = 0;

			if (info.pAttribute._ActionCount > 0 ) {
				float l_ClosestPathCost = float.MaxValue;
				UnitInfo attackTarget = null;
				List<GridTile> path              		 = null;
				foreach (UnitInfo l_UserInfo in _UsersUnitInfoList) {
					List<GridTile>  l_FastestPath        = FindPath (info._UsedTile, l_UserInfo._UsedTile, false, false);
					float     l_TargetPathCost			 = 0;

					if (l_FastestPath != null) {
						l_TargetPathCost= l_FastestPath [l_FastestPath.Count - 1].G;
						// Only user units within the enemy's alert radius, counted as path cost,
						// are considered, and the cheapest one to reach is chosen.
						if (l_TargetPathCost <= info.pAttribute._AlertRadius) {
							if (l_TargetPathCost < l_ClosestPathCost ){
								attackTarget     = l_UserInfo;
								l_ClosestPathCost = l_TargetPathCost;
								path             = l_FastestPath;
							}
						}
					}
				}

				if (attackTarget != null && attackTarget._UsedTile != null) {
					// A ranged enemy already within retreat range and in sight of its target moves
					// to the farthest tile that still keeps the target within weapon range.
					if (info.pSelectedWeapon !=null && info.pSelectedWeapon._Range > 0 && l_ClosestPathCost<= info.pSelectedWeapon._RetreatRange  && IsTargetFreeFromObstacles(info, attackTarget)) {		
						GridTile l_RetreatTile  = GetFarthestTile (info._UsedTile, attackTarget._UsedTile, info.pSelectedWeapon._Range); 
						if (l_RetreatTile != null) {
							List<GridTile>  l_FastestPath        = FindPath (info._UsedTile, l_RetreatTile, false, false);
							if (l_FastestPath != null) {
								path = l_FastestPath;
								l_FoundRetreatPath = true;
							}
						}

					}
					// Without a retreat route, the approach path is used.
					if (!l_FoundRetreatPath) {
						l_PathCost = path [path.Count - 1].G;
						// The target's own tile is dropped, so the enemy stops beside the target
						// and does not try to enter its tile.
						path.RemoveAt (path.Count - 1);
					}

					List<GridTile> NewPath = new List<GridTile>();
					for (int i = 0; i < path.Count; ++i) {
						// Tiles farther than the remaining actions can pay for are skipped.
						if (path [i].G <= (_MaxMovementCost * info.pAttribute._ActionCount)) {
							if (l_FoundRetreatPath){
								NewPath.Add (path [i]);
							}else {
								NewPath.Add (path [i]);
								// Along the approach, the first tile from which the target is in
								// range and in sight ends the path; if that tile is also within
								// retreat range, the path is replaced by a route to a retreat
								// tile.
								if (info.pSelectedWeapon!=null && info.pSelectedWeapon._Range > 0 && (l_PathCost - path[i].G) <= info.pSelectedWeapon._Range && IsTargetFreeFromObstacles(info.pAttribute._Height, path[i], attackTarget)) {
									if ((l_PathCost - path[i].G) <= info.pSelectedWeapon._RetreatRange){									
										GridTile l_RetreatTile  = GetFarthestTile (path[i], attackTarget._UsedTile, info.pSelectedWeapon._Range); 
										if (l_RetreatTile != null) {
											List<GridTile>  l_FastestPath        = FindPath (info._UsedTile, l_RetreatTile, false, true);
											if (l_FastestPath != null) {
												NewPath.Clear ();
												for (int j=0; j<l_FastestPath.Count; ++j){
													if (l_FastestPath [j].G <= (_MaxMovementCost * info.pAttribute._ActionCount)) {
														NewPath.Add (l_FastestPath [j]);
																											
													}
												}
											}
										}
									} else {
										break;
									}
								}
							}
						}
					}

					// A path of one tile holds only the start tile, so no move is queued; the
					// destination is reserved at once so later enemies in this loop do not pick it
					// too.
					if (NewPath.Count > 1) {
						pAllGridTiles [NewPath [NewPath.Count - 1]._GridTileIndex]._IsFree = false;
						info.pPendingPath = NewPath;
						mPendingMoveAction.Add (info);
					}
				}
			}

		}
		return mPendingMoveAction.Count > 0;
	}

	bool GetEnemyAttackTarget(){
		mPendingAttackAction.Clear ();

		foreach (UnitInfo info in _EnemyUnitInfoList) {
			//FOR RANGED WEAPON
			if (info.pAttribute._ActionCount > 0) {

				if (info.pSelectedWeapon != null && !info.pSelectedWeapon.pIsInCoolDown && info.pSelectedWeapon._Range > 0) {
					float l_ClosestPathCost = float.MaxValue;
					UnitInfo attackTarget = null;

					foreach (UnitInfo l_UserInfo in _UsersUnitInfoList) {
						List<GridTile> l_FastestPath = FindPath (info._UsedTile, l_UserInfo._UsedTile, true, false);
						float l_PathCost = 0;
						if (l_FastestPath != null) {
							l_PathCost = l_FastestPath[l_FastestPath.Count-1].G;
						
							if (l_PathCost <= info.pSelectedWeapon._Range) {
								if ((l_PathCost < l_ClosestPathCost) && IsTargetFreeFromObstacles(info, l_UserInfo)) {
									attackTarget = l_UserInfo;
									l_ClosestPathCost = l_PathCost;
								}
							}
						}
					}

					if (attackTarget != null) {
						//FOUND THE TARGET
						info._AttackUnit = attackTarget;
						mPendingAttackAction.Add (info);
					}

				} else {//FOR MELEE WEAPON
					List<UnitInfo> targets = new List<UnitInfo> ();
					foreach (UnitInfo l_UserInfo in _UsersUnitInfoList) {
						GridTile l_GridTile = IsNeighbouringTile (l_UserInfo._UsedTile, info._UsedTile);
						if (l_GridTile != null) {
							targets.Add (l_UserInfo);
						} 
					}
					if (targets.Count > 0 && info.pSelectedWeapon != null && !info.pSelectedWeapon.pIsInCoolDown) {
						// Among several adjacent user units, the melee target is chosen at random.
						info._AttackUnit = targets [UnityEngine.Random.Range (0, targets.Count)];
						mPendingAttackAction.Add (info);
					}
				}
			}
		}
		return mPendingAttackAction.Count > 0;
	}

	void SetEnemyWeapon(bool checkForCoolDown){		
		foreach (UnitInfo info in _EnemyUnitInfoList) {

			//Selecting a Weapon which is of hightest damage value first.
			int l_WeaponPriority = -1;
			WeaponInfo l_SelectedWeapon = null;

			foreach (WeaponInfo wInfo in info.pAttribute._WeaponInfo ) {
				if (!checkForCoolDown || !wInfo.pIsInCoolDown) {
					// The weapon with the highest _Priority wins; on a tie, the first one listed
					// is kept.
					if (wInfo._Priority > l_WeaponPriority) {					
						l_WeaponPriority = wInfo._Priority;
						l_SelectedWeapon = wInfo;
					}
				}
			}	
			if (l_SelectedWeapon == null && checkForCoolDown) {
				//No Weapon of this find found available in this state.. Check for cool down ones!!
				foreach (WeaponInfo wInfo in info.pAttribute._WeaponInfo ) {
					if (wInfo._Priority > l_WeaponPriority) {
						l_WeaponPriority = wInfo._Priority;
						l_SelectedWeapon = wInfo;
					}
				}
			}
			info.pSelectedWeapon = l_SelectedWeapon;			
		}


	}

	void OnGUI(){
		string l_GameState = "Current Turn is of " + mTurnStatus.ToString ();

		if (_UsersUnitInfoList.Count <= 0 ) {
			l_GameState = "GAME OVER";
		}
		GUI.Label (new Rect (0, 40, 300, 50), l_GameState);
		GUI.Label (new Rect (0, 60, 300, 50), "Enemies Killed " + mEnemiesKilled);

		if (mCurrentInfo != null) {
			if (mTurnStatus == TurnStatus.User) {
				GUI.Label (new Rect (0, 0, 300, 50), "Unit Movement Cost Avai : " + _MaxMovementCost);
				GUI.Label (new Rect (0, 20, 300, 50), "Last Path Cost : " + mPathCost);
				string l_AttackString = string.Empty;
				string l_WeaponStatus = string.Empty;
				string l_AttackType = " No weapon selected ";
				if (mCurrentInfo.pSelectedWeapon != null && mCurrentInfo.pSelectedWeapon.pCanUse) {
					l_AttackString = mCurrentInfo.pSelectedWeapon._Range > 0 ? "Attack Ranged " + mCurrentInfo.pSelectedWeapon._Range : "Attack Melee";
					l_WeaponStatus = mCurrentInfo.pSelectedWeapon != null && mCurrentInfo.pSelectedWeapon.pIsInCoolDown ? " - Attack is in COOL DOWN for " + mCurrentInfo.pSelectedWeapon._WeaponName : " Weapon Selected " + mCurrentInfo.pSelectedWeapon._WeaponName;
					l_AttackType = " Attack Type " + l_AttackString + l_WeaponStatus;
				}
				GUI.Label (new Rect (0, 80, 600, 50), "Unit Actions Count " + mCurrentInfo.pAttribute._ActionCount + l_AttackType);
			}
		
			if (mCurrentInfo.pAttribute._WeaponInfo != null) {
				int count = 0;
				foreach (WeaponInfo info in mCurrentInfo.pAttribute._WeaponInfo) {
					if (info.pCanUse) {
						if (GUI.Button (new Rect (Screen.width - 200, (count*50) + 150, 200, 50), " Weapon " + info._WeaponName)) {
							mCurrentInfo.pSelectedWeapon = info;
						}
					}
					count++;
				}
			}
		} else {
			GUI.Label (new Rect (0, 80, 300, 50), string.Empty);
		}

		// Ending the turn is blocked while a unit is moving along its path and while the enemies act.
		if (mTurnStatus == TurnStatus.User && !mCanTraversePath && GUI.Button (new Rect (0, 100, 300, 20), "End Turn")) {
		   ToggleTurn ();
		}

		//Reload to clear all enemies/extras.
		if (GUI.Button(new Rect(Screen.width-(100),0,100,100),"Reload")) {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}	

		GUI.Label (new Rect (Screen.width -(120), 110 , 120, 50), "Total Turns Done " + mTotalTurns);
	}

	void ToggleTurn(){
		mTotalTurns++;
		foreach (UnitInfo info in _UsersUnitInfoList) {
			// ResetInfo receives true only for the side whose turn is ending.
			info.ResetInfo (mTurnStatus == TurnStatus.User);
		}

		foreach (UnitInfo info in _EnemyUnitInfoList) {
			info.ResetInfo (mTurnStatus == TurnStatus.Enemy);
		}

		mTurnStatus = mTurnStatus == TurnStatus.User ? TurnStatus.Enemy : TurnStatus.User ;

		if (mTurnStatus == TurnStatus.User) {
			if (_UsersUnitInfoList.Count > 0) {
				mCurrentInfo = _UsersUnitInfoList [0];
				mCurrentInfo.SetColor ();	
				UpdateWeaponStatus (mCurrentInfo, _EnemyUnitInfoList);
				ResetHighlightedWalkableArea ();
				HighlightWalkableArea ();
			}
		} else {
			ResetHighlightedWalkableArea ();
			mCurrentInfo = null;
		}
	}
}
