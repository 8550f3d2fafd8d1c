/*
 * Shows an editable talent tree for the current pet and writes the player's changes back to the
 * pet's saved skill data when the panel hides. Showing the panel clears mInitialized, and Update
 * then builds the tree once TalentTreePoints is ready: one widget per skill of the pet type,
 * placed on a per-group grid, with arrows to the skills it depends on. During the session, clicks,
 * drags and auto-fill change two working lists (invested levels and equipped slots) and spend from
 * _AvailablePoints, while TalentTreePoints receives the per-group totals that drive the three
 * meters. Hiding calls Save, which compares the working lists with the pet's saved data and writes
 * them only when they differ. Both lists are then emptied, so the next opening starts again from
 * the saved data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drag, drop and slot clicks are passed to a TalentTreeSlotsManager on the same object, which in
/// turn uses EquipSkillItem, UnequipSkillItem and the public fields here.
/// </summary>
public class UiTalentTree : KAUI, IJournal
{
	/// <summary>
	/// Update adds frame time to mElapsedTime only while a widget is held, and shows the tooltip
	/// once the total reaches this value.
	/// </summary>
	public float _ToolTipWaitTime = 0.5f; //In seconds
	/// <summary>
	/// Start sets the balance to this value. Each saved level, investment or auto-fill step lowers
	/// it, and a reset raises it. AddAvailablePoints keeps it at zero or above except when setting
	/// it directly.
	/// </summary>
	public int _AvailablePoints = 100;
	/// <summary>
	/// Grid spacing that GetSkillItemPos multiplies by an entry's _Index: x is the column width and
	/// y is the row height.
	/// </summary>
	public Vector2 _SkillUIDist = new Vector2(80f, 78f);
	/// <summary>
	/// Horizontal shift between the FIRE, STAMINA and SPEED columns, which are group indices 0, 1
	/// and 2 in GetSkillItemPos.
	/// </summary>
	public float _SkillGroupDist = 235.0f;
	/// <summary>
	/// GetSkillItemPos adds this origin before it negates y, so its y grows downward.
	/// </summary>
	public Vector2 _SkillStartPos = new Vector2(-70.0f, -30.0f);
	public LocaleString _NoPetText = new LocaleString("You need dragon to open the talent page!");
	public LocaleString _PetTeenText = new LocaleString("You need TEEN dragon atleast to open the talent page!");
	public LocaleString _AvailablePointsText = new LocaleString("Available Points: ");
	/// <summary>
	/// SetVisibility compares the pet stage with this value and shows a message box instead of the
	/// tree when the pet is below it.
	/// </summary>
	public RaisedPetStage _RequiredDragonStageForEnabling = RaisedPetStage.TEEN;
	/// <summary>
	/// When a dragged copy is released within this distance of its source slot, LateUpdate puts the
	/// source item back in that slot.
	/// </summary>
	public float _SlotItemRestoreTinyDistance = 87.0f;
	/// <summary>
	/// Added to a skill widget's position to place the SkillItemInfo box in ShowToolTip.
	/// </summary>
	public Vector2 _SkillItemDescBoxOffset = new Vector2(-55f, 56f);
	
	/// <summary>
	/// The values serve as indices into mSkillConnectArrowTemplates and _ArrowData. Only the first
	/// five have template widgets (see Start); the two Left/Right long values index _ArrowData
	/// alone, so _ArrowData needs at least seven entries.
	/// </summary>
	public enum SkillConnectArrowDirections : int
	{
		SkillTreeConnectDiagonalLeft = 0,
		SkillTreeConnectDiagonalRight,
		SkillTreeConnectHorizontal,
		SkillTreeConnectVertical,
		SkillTreeConnectVerticalLong,
		SkillTreeConnectVerticalLeftLong,
		SkillTreeConnectVerticalRightLong,
		NONE
	}
	
	/// <summary>
	/// Layout table row: the grid cell (_Index.x column within the group, _Index.y row) for one
	/// skill ID.
	/// </summary>
	[System.Serializable]
	public class SkillItemPos
	{
		public Vector2 _Index;
		public int _SkillID = -1;
	}
	
	/// <summary>
	/// Offset from the dependency's position at which CreateArrows places an arrow of this
	/// direction.
	/// </summary>
	[System.Serializable]
	public class SkillConnectArrowData
	{
		public SkillConnectArrowDirections _Direction;
		public Vector2 _Offset;
	}

	/// <summary>
	/// Attached to each tree widget. pIsItemInteractive, set by ProcessDependency and cleared by
	/// UpdateSkillWidget, decides whether clicks invest and whether drags start.
	/// </summary>
	public class DragonSkillUserData : KAWidgetUserData
	{
		public DragonSkillData pData;
		public bool pIsItemInteractive;

		public DragonSkillUserData(DragonSkill inSkill, int levelID)
		{
			pData = new DragonSkillData(inSkill, levelID);
		}
	}

	/// <summary>
	/// Working record of the highest level ID invested in one skill during this session;
	/// mUserDragonSkill holds at most one per skill ID (see AddUserDragonSkill).
	/// </summary>
	public class UserDragonSkill
	{
		public int pID;
		public int _LevelID;

		public UserDragonSkill(int inID, int inLevelID)
		{
			pID = inID;
			_LevelID = inLevelID;
		}
	}

	/// <summary>
	/// _Level is a level ID of _Skill, with 0 used when nothing is invested.
	/// </summary>
	public class DragonSkillData
	{
		public DragonSkill _Skill;
		public int _Level;

		public DragonSkillData(DragonSkill inSkill, int levelID)
		{
			_Skill = inSkill; _Level = levelID;
		}

		public DragonSkill.DragonSkillLevel GetLevel()
		{
			return (_Skill == null) ? null : _Skill.GetLevelFromIdx(_Level);
		}

		/// <summary>
		/// Only the stage decides the result; inTargetLevel is not read.
		/// </summary>
		public bool CanUseInLevel(int inTargetLevel, RaisedPetStage inStage)
		{
			if (_Skill == null) return false;

			return (_Skill._StageRequired <= inStage);
		}
	}

	/// <summary>
	/// A skill with no entry here gets no widget (CreateSkillWidget returns before creating one).
	/// </summary>
	public SkillItemPos[] _SkillItemOffsetPos;
	/// <summary>
	/// Indexed by the int value of TalentGroup; used for the backgrounds of equippable items and
	/// the max-level label tint.
	/// </summary>
	public Color[] _TreeColors;
	public SkillConnectArrowData[] _ArrowData;
	
	public UiJournal _JournalUI;
	public UiJournalCustomization _JournalUICustomization;

	/// <summary>
	/// Tooltip press state written by OnPress and consumed by Update.
	/// </summary>
	private float mElapsedTime;
	private bool mShowToolTip;
	private bool mIsPressed;
	private KAWidget mSelectedWidget;

	/// <summary>
	/// Overlay shown by InitializeSkills while the pet is below ADULT.
	/// </summary>
	private KAWidget mLockedAdultsOnlyBackground;
	private KAWidget mSkillPassiveTemplate;
	private KAWidget mSkillActiveTemplate;
	private KAWidget mDragonPicture;
	private KAWidget mSkillItemInfo;
	/// <summary>
	/// Indices 0, 1 and 2 are the fire, stamina and speed meters, read in the same order as
	/// pCurrentScorePerGroupArray in UpdateSkillBars.
	/// </summary>
	private KAWidget[] mSkillProgressBars;
	private KAWidget[] mSkillConnectArrowTemplates;

	/// <summary>
	/// The drag copy made in OnDrag; LateUpdate removes it on mouse release.
	/// </summary>
	[System.NonSerialized]
	public KAWidget pCursorItem;
	public bool pIsDragItemAttachedToCursor
	{
		get;
		set;
	}

	//For active skills only
	private TalentTreeSlotsManager mTalentTreeSlotsManager;
	/// <summary>
	/// Per-group invested totals; AddAvailablePoints reports every grouped change to it.
	/// </summary>
	private TalentTreePoints mTalentTreePoints;

	//Temp data
	private List<UserDragonSkill> mUserDragonSkill = new List<UserDragonSkill>();
	/// <summary>
	/// Working equip list: EquipSkill adds to it and UnequipSkill removes from it; IsSaveRequired
	/// compares it with the pet's saved equips.
	/// </summary>
	private List<EquippedDragonSkill> mEquippedSkills = new List<EquippedDragonSkill>();
	/// <summary>
	/// Set by the reset button; afterwards ResetAllEquippedPoints removes session records without
	/// restoring saved levels.
	/// </summary>
	private bool mReset;
	
	//Widget items
	private KAWidget mAvailablePointItem;
	/// <summary>
	/// Kept in creation order. Index 0 is the widget that receives the free first point in
	/// InitializeSkills and ResetAllEquippedPoints.
	/// </summary>
	private List<KAWidget> mSkillItemDisplayWidgets = new List<KAWidget>();

	/// <summary>
	/// Cleared when the panel is shown and set by Update after the tree is built; Save does nothing
	/// while it is false.
	/// </summary>
	private bool mInitialized;
	/// <summary>
	/// Not null while the pet message box is open; OnLeftClick ignores input and ShowPetMessage
	/// will not open a second box.
	/// </summary>
	private KAUIGenericDB mUiGenericDB;
	private KAWidget mCloseBtn;

	/// <summary>
	/// Fixed at 30. Shown as the level text and passed to CanUseInLevel, which does not read it.
	/// </summary>
	private int pCurrentDragonLevel
	{
		get
		{
			return 30;
		}
	}

	private RaisedPetData pCurPetData
	{
		get
		{
			return SanctuaryManager.pCurPetData;
		}
	}

	/// <summary>
	/// Finds the fixed widgets once. The skill widgets themselves are built later, in Update.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		TalentTreePoints.Init(null);
		
		mLockedAdultsOnlyBackground = FindItem("LockedAdultsOnlyBackground");
		mAvailablePointItem = FindItem("TxtPointsAvialable");
		// The NONE group makes AddAvailablePoints skip mTalentTreePoints, which is not fetched
		// until a few lines below.
		AddAvailablePoints(_AvailablePoints, DragonSkill.TalentGroup.NONE, true);
		mSkillPassiveTemplate = FindItem("SkillPassiveTemplateSlot");
		mSkillActiveTemplate = FindItem("SkillActiveTemplateSlot");
		mDragonPicture = FindItem("DragonPicture");

		mTalentTreeSlotsManager = GetComponent<TalentTreeSlotsManager>();
		mTalentTreePoints = GetComponent<TalentTreePoints>();
		// The order must match the group indices 0, 1 and 2 used by GetSkillItemPos and
		// UpdateSkillBars.
		string[] skillBarNames = new string[] { "FireMeterOutline", "StaminaMeterOutline", "SpeedMeterOutline" };
		mSkillProgressBars = new KAWidget[skillBarNames.Length];
		
		for (int i = 0; i < skillBarNames.Length; i ++)
		{
			KAWidget skillBarContainer = FindItem(skillBarNames[i]);
			skillBarContainer.SetVisibility(true);
			mSkillProgressBars[i] = skillBarContainer.FindChildItem("MeterBar");

			if (mSkillProgressBars[i] != null)
			{
				mSkillProgressBars[i].SetVisibility(true);
			}
		}

		// Names in the order of the first five SkillConnectArrowDirections values, so the enum
		// casts in CreateArrows pick the matching template.
		string[] arrowNames = new string[]
		{
			"SkillTreeConnectDiagonalLeft",
            "SkillTreeConnectDiagonalRight",
            "SkillTreeConnectHorizontal",
            "SkillTreeConnectVertical",
            "SkillTreeConnectVerticalLong",
		};
		mSkillConnectArrowTemplates = new KAWidget[arrowNames.Length];

		for (int i = 0; i < arrowNames.Length; i ++)
		{
			mSkillConnectArrowTemplates[i] = FindItem(arrowNames[i]);
		}

		// Currency is written once here and is not refreshed while the panel is open.
		KAWidget coinCounter = FindItem("CoinCounter");
		if (coinCounter != null)
		{
			KAWidget txtCoinCount = coinCounter.FindChildItem("TxtCoinCount");
			if (txtCoinCount != null)
				txtCoinCount.SetText(Money.pGameCurrency.ToString());
			
			KAWidget txtGemCount = coinCounter.FindChildItem("TxtGemCount");
			if (txtGemCount != null)
				txtGemCount.SetText(Money.pCashCurrency.ToString());
		}

		mSkillItemInfo = FindItem("SkillItemInfo");
		mCloseBtn = FindItem("BtnClose");
	}
	
	/// <summary>
	/// Runs the tooltip hold timer each frame, then builds the tree once after each show.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		
		// While the widget is held, the tooltip is shown again every frame once the wait is
		// reached. Releasing hides it and resets the timer and selection.
		if (mShowToolTip)
		{
			if (mIsPressed)
			{
				mElapsedTime += Time.deltaTime;
				if (mElapsedTime >= _ToolTipWaitTime)
					ShowToolTip(mSelectedWidget, true);
			}
			else
			{
				//Hide the tooltip
				ShowToolTip(mSelectedWidget, false);
				mSelectedWidget = null;
				mElapsedTime = 0;
				mShowToolTip = false;
			}
		}

		// SetVisibility(true) clears mInitialized, so this block runs once per opening, and only
		// after TalentTreePoints reports ready.
		if (!mInitialized && GetVisibility() && mTalentTreePoints != null && mTalentTreePoints.pIsReady)
		{
			mInitialized = true;

			SanctuaryPetTypeInfo petInfo = SanctuaryData.FindSanctuaryPetTypeInfo(SanctuaryManager.pCurrentPetType);
			if (petInfo != null)
			{
				// Base points are looked up by the pet type name and the stage as an int.
				mTalentTreePoints.InitializeBaseSkillPoints(petInfo._Name, (int) SanctuaryManager.pCurPetData.pStage);
			}
			
			KAWidget txtDragonLevel = FindItem("TxtDragonLevel");
			if (txtDragonLevel != null)
			{
				txtDragonLevel.SetText("Level : " + pCurrentDragonLevel);
			}
			
			TakeAShot(SanctuaryManager.pCurPetInstance.gameObject);
			
			if (mSkillPassiveTemplate != null && mSkillActiveTemplate != null)
			{
				// Both templates are needed because CreateSkillWidget picks one by skill type.
				InitializeSkills(DragonSkill.GetSkillsByPetID(pCurPetData.PetTypeID));
			}
			
			SetVisibility(GetVisibility());
			//Change the mouse cursor
			KAUICursorManager.SetCursor("Arrow");
			// Ends the WAIT_LOAD state that SetVisibility(true) entered.
			SetState(KAUIState.INTERACT);
			if (mCloseBtn != null)
			{
				mCloseBtn.SetVisibility(true);
			}

			// The journal's own close button is hidden while this panel shows BtnClose;
			// SetVisibility(false) swaps them back.
			KAWidget journalCloseBtn = _JournalUI.FindItem("CloseBtn");
			if (journalCloseBtn != null)
			{
				journalCloseBtn.SetVisibility(false);
			}
		}
    }

	/// <summary>
	/// On left mouse release with a drag copy attached: if the copy is close to its source slot,
	/// the source item goes back into that slot. In every case the copy is removed and detached.
	/// </summary>
	private void LateUpdate()
	{
		if (Input.GetMouseButtonUp(0) && pCursorItem != null && mTalentTreeSlotsManager != null && pIsDragItemAttachedToCursor)
		{
			//Check the distance
			TalentTreeSlotsManager.DragUserItemData itemData = (TalentTreeSlotsManager.DragUserItemData)pCursorItem.GetUserData();

			if (itemData != null && itemData._SourceSlot != null && itemData._SourceSlot.pSlotWidget != null)
			{
				float dist = Vector3.Distance(pCursorItem.transform.position, itemData._SourceSlot.pSlotWidget.transform.position);
				
				if (dist < _SlotItemRestoreTinyDistance)
				{
					mTalentTreeSlotsManager.PushItemToSlot(itemData._SourceSlot.pID, itemData._Source);
				}
			}
			
			RemoveWidget(pCursorItem);
			DetachSkillItem();
		}
	}

	/// <summary>
	/// A drag copy is made only from a tree widget that is equippable, interactive and fully
	/// levelled (_Level at least the number of levels; with three levels, 3 or more). Every drag is
	/// still passed on to the slots manager.
	/// </summary>
	public override void OnDrag(KAWidget inWidget, Vector2 inDelta)
	{
		if (Input.GetMouseButton(0))
		{
			if (pCursorItem == null && mSkillItemDisplayWidgets.Contains(inWidget) && IsEquippable(inWidget))
			{
				DragonSkillUserData userData = (DragonSkillUserData)inWidget.GetUserData();
				if (userData != null && userData.pIsItemInteractive && userData.pData._Level >= userData.pData._Skill._SkillLevels.Length)
				{
					KAWidget newDupWidget = DuplicateSkillItem(inWidget);
					newDupWidget.name += "_Cursor";
					newDupWidget.SetInteractive(false);
					pCursorItem = newDupWidget;
					pCursorItem.AttachToCursor(0, 0);
					pIsDragItemAttachedToCursor = true;
				}
			}
		}

		mTalentTreeSlotsManager.OnDrag(inWidget, inDelta);
	}

	public override void OnDrop(KAWidget inDroppedWidget, KAWidget inTargetWidget)
	{
		mTalentTreeSlotsManager.OnDrop(inDroppedWidget, inTargetWidget);
	}

	/// <summary>
	/// Makes a copy for dragging. It drops the child found under the name Arrow, blanks the icon
	/// text, and stores the original widget as the drag source with no source slot.
	/// </summary>
	public KAWidget DuplicateSkillItem(KAWidget inWidget)
	{
		KAWidget duplicatedWidget = DuplicateWidget(inWidget);
		KAWidget duplicatedArrow = duplicatedWidget.FindChildItem("Arrow");
		if (duplicatedArrow != null)
		{
			RemoveWidget(duplicatedArrow);
			duplicatedWidget.RemoveChildItem(duplicatedArrow);
		}
		
		KAWidget skillName = duplicatedWidget.FindChildItem("SkillIcon");
		if (skillName != null)
		{
			skillName.SetText(string.Empty);
		}

		duplicatedWidget.SetUserData(new TalentTreeSlotsManager.DragUserItemData(inWidget, null));

		return duplicatedWidget;
	}

	/// <summary>
	/// Needs pCursorItem to be set, and clears it.
	/// </summary>
	public void DetachSkillItem()
	{
		pCursorItem.DetachFromCursor();
		pCursorItem = null;
	}

	/// <summary>
	/// BtnClose closes on any click; any other widget is handled only on a left-button release.
	/// </summary>
	public override void OnClick(KAWidget inWidget)
	{
		base.OnClick(inWidget);
		
		if (inWidget.name == "BtnClose")
		{
			_JournalUI.CloseTalentTree();
		}
		else if (Input.GetMouseButtonUp(0))
		{
			OnLeftClick(inWidget);
		}
	}

	/// <summary>
	/// Any click is ignored while the pet message box is open.
	/// </summary>
	private void OnLeftClick(KAWidget inWidget)
	{
		if (mUiGenericDB != null || inWidget == null)
			return;

		//Check the basic buttons first
		if (inWidget.name == "BtnResetTree")
		{
			// Reset order: slots are emptied first, then every level is refunded, and finally
			// interactivity is worked out again from the cleared records.
			mReset = true;
			mTalentTreeSlotsManager.RemoveItemFromAllSlots();
			ResetAllEquippedPoints();
			ProcessDependency();
		}
		else if (inWidget.name == "BtnAutoFill")
		{
			StartAutoFill();
		}
		else if (mSkillItemDisplayWidgets.Contains(inWidget))
		{
			//Pushing the item to slot
			DragonSkillUserData itemUserData = (DragonSkillUserData) inWidget.GetUserData();
			// Investing from the tree passes slot -1, which asks InvestPoint for any free slot.
			if (itemUserData != null && itemUserData.pIsItemInteractive)
			{
				InvestPoint(inWidget, -1);
			}
		}
		else
		{
			mTalentTreeSlotsManager.OnLeftClick(inWidget);
		}
	}

	/// <summary>
	/// Only records state; Update decides when the tooltip appears and hides it on release.
	/// </summary>
	public override void OnPress(KAWidget inWidget, bool inIsPressed)
	{
		mSelectedWidget = inWidget;
		mIsPressed = inIsPressed;
		mShowToolTip = true;
	}
	
	/// <summary>
	/// Works only for tree widgets. Example: a widget at (100, -50) with the default offset places
	/// the box at (45, 6).
	/// </summary>
	private void ShowToolTip(KAWidget inWidget, bool inIsHover)
	{
		if (mSkillItemInfo != null && mSkillItemDisplayWidgets.Contains(inWidget))
		{
			//Find the name and text
			DragonSkillData userData = GetDragonSkillData(inWidget);
			if (userData != null)
			{
				mSkillItemInfo.SetVisibility(inIsHover);
				mSkillItemInfo.SetText(userData._Skill._Name);
				UILabel descLabel = mSkillItemInfo.transform.FindChild("Description").GetComponent<UILabel>();
				if (descLabel != null) descLabel.text = userData._Skill._Description.GetLocalizedString();
				mSkillItemInfo.SetPosition(inWidget.GetPosition().x + _SkillItemDescBoxOffset.x, inWidget.GetPosition().y + _SkillItemDescBoxOffset.y);
			}
		}
	}

	/// <summary>
	/// Levels up the TalentTreePoints target skill and, recursively, every skill it depends on.
	/// </summary>
	public void StartAutoFill()
	{
		List<KAWidget> tempAutoFillPathList = new List<KAWidget>();
		List<int> tempAutoFillInvestCount = new List<int>();

		int targetSkillID = mTalentTreePoints.pAutoFillTargetSkillItemID;
		AutoFillRecursively(targetSkillID, ref tempAutoFillPathList, ref tempAutoFillInvestCount);
		// AutoFillRecursively lists the target first and its dependencies after it, so walking
		// backwards invests the deepest dependencies before the skills that need them. InvestPoint
		// stops on its own when the balance runs short.
		for (int i = tempAutoFillPathList.Count - 1; i >= 0; i --)
		{
			// Each widget gets one InvestPoint call for each level its skill still lacks.
			for (int j = 0; j < tempAutoFillInvestCount[i]; j ++)
			{
				InvestPoint(tempAutoFillPathList[i], -1);
			}
		}
	}

	/// <summary>
	/// Depth-first and without a visited set: a skill reached through two paths is listed twice. A
	/// skill ID with no widget ends that branch.
	/// </summary>
	private void AutoFillRecursively(int inSkillItemID, ref List<KAWidget> inTempAutoFillPathList, ref List<int> inTempAutoFillInvestCount)
	{
		DragonSkillData userData = null;
		KAWidget skillItem = GetSkillWidgetItem(inSkillItemID, out userData);

		if (skillItem != null)
		{
			inTempAutoFillPathList.Add(skillItem);
			// Levels still missing. Example: 3 levels with _Level 1 gives 2.
			inTempAutoFillInvestCount.Add(userData._Skill._SkillLevels.Length - userData._Level);

			DragonSkill.SkillDependency[] dependencyArray = userData._Skill._Dependency._SkillDependencyArray;
			foreach (DragonSkill.SkillDependency dependency in dependencyArray)
			{
				AutoFillRecursively(dependency._SkillID, ref inTempAutoFillPathList, ref inTempAutoFillInvestCount);
			}
		}
	}

	/// <summary>
	/// Linear search by skill ID; the first match wins. On a miss the out value is null.
	/// </summary>
	private KAWidget GetSkillWidgetItem(int inSkillID, out DragonSkillData outDragonSkillData)
	{
		foreach (KAWidget widgetItem in mSkillItemDisplayWidgets)
		{
			DragonSkillUserData userData = (DragonSkillUserData)widgetItem.GetUserData();
			if (userData != null)
			{
				if (userData.pData != null && userData.pData._Skill._SkillID == inSkillID)
				{
					outDragonSkillData = userData.pData;
					return widgetItem;
				}
			}
		}
		
		outDragonSkillData = null;
		return null;
	}

	public void Exit()
	{
	}
	
	/// <summary>
	/// Does nothing before the tree is built. When a save is needed, it first clears the pet's
	/// equips and levels for every tree skill and then writes the working lists, so skills dropped
	/// this session do not stay saved.
	/// </summary>
	public void Save()
	{
		if (pCurPetData == null || mSkillItemDisplayWidgets == null || !mInitialized)
			return;

		if (IsSaveRequired())
		{
			foreach (KAWidget skillItem in mSkillItemDisplayWidgets)
			{
				DragonSkillData userData = GetDragonSkillData(skillItem);
				if (userData != null && userData._Skill != null)
				{
					DragonSkill.UnequipSkill(pCurPetData, userData._Skill._Name);

					if (pCurPetData.GetSkillData(userData._Skill._Name) != null)
					{
						// -1 marks a skill as not invested, the value that IsSaveRequired and
						// CreateSkillWidget skip.
						pCurPetData.UpdateSkillData(userData._Skill._Name, -1, false);
					}
				}
			}
			
			// Levels are written before equips because SyncEquippedSkills reads levels from
			// mUserDragonSkill, which is cleared right after.
			SyncUserDragonSkill(pCurPetData);
			SyncEquippedSkills();
			ClearUserDragonSkill();
			mEquippedSkills.Clear();
			pCurPetData.SaveData();
			DragonSkill.SyncDragonWithSkills();

			if (SanctuaryManager.pCurPetInstance != null)
			{
				SanctuaryManager.pCurPetInstance.EquipSkillObjects();
			}

			//Sync with multiplayer
			if (MainStreetMMOClient.pInstance != null)
			{
				MainStreetMMOClient.pInstance.SetRaisedPet(pCurPetData);
			}

			if (mTalentTreeSlotsManager != null)
			{
				// Emptying the slots leaves none of this session's items shown there at the next
				// opening.
				mTalentTreeSlotsManager.RemoveItemFromAllSlots();
			}
		}

		// Runs whether or not anything was saved, so the next opening rebuilds from saved data.
		mEquippedSkills.Clear();
		ClearUserDragonSkill();
	}
	/// <summary>
	/// True when the invested levels or the equips differ from the pet's saved data.
	/// </summary>
	private bool IsSaveRequired()
	{
		if (pCurPetData == null)
			return false;

		//Put all the existing skills and compare status
		int updatedSkillCount = 0;
		// Every saved skill with a level of 0 or more must have a working record at the same
		// level. Example: saved level 2 with working level 3 gives true.
		foreach (RaisedPetSkill skillData in pCurPetData.Skills)
		{
			if (skillData == null || string.IsNullOrEmpty(skillData.Key) || skillData.Value < 0)
				continue;

			DragonSkill skill = DragonSkill.GetSkillByName(skillData.Key);
			if (skill == null)
				continue;

			UserDragonSkill tempSkillData = FindUserDragonSkill(skill._SkillID);
			if (tempSkillData == null)
				return true;

			if (tempSkillData._LevelID != (int) skillData.Value)
				return true;

			updatedSkillCount ++;
		}

		// Catches working records for skills the pet never saved. Example: 3 working records but
		// only 2 matched saved ones gives true.
		if (mUserDragonSkill.Count != updatedSkillCount)
			return true;
		
		List<EquippedDragonSkill> equippedSkills = DragonSkill.GetEquippedSkills(pCurPetData);
		// With nothing equipped on the pet, a save is needed only if something was equipped this
		// session.
		if (equippedSkills == null || equippedSkills.Count == 0)
		{
			if (mEquippedSkills.Count == 0)
				return false;
			else
				return true;	//Need saving as no skills are saved
		}
		
		if (mEquippedSkills.Count != equippedSkills.Count)
			return true;
		
		// Same count, so each saved equip must match a working entry in the same slot.
		foreach (EquippedDragonSkill skillData in equippedSkills)
		{
			if (skillData == null || skillData._Skill == null)
				continue;
			
			EquippedDragonSkill tempSkillData = FindEquippedSkill(skillData._Skill._SkillID);
			if (tempSkillData == null)
				return true;
			
			if (tempSkillData._SlotID != skillData._SlotID)
				return true;
		}
		
		return false;
	}
	
	public void ActivateUI(int uiIndex, bool addToList = true)
	{}
	
	public void Clear()
	{}
	
	public void ProcessClose()
	{}
	
	public bool IsBusy()
	{
		return false;
	}
	
	/// <summary>
	/// Repeated calls with the current visibility are ignored. Showing enters WAIT_LOAD with a
	/// loading cursor and clears mInitialized so Update rebuilds the tree.
	/// </summary>
	public override void SetVisibility(bool inVisible)
	{
		if (inVisible == GetVisibility())
		{
			return;
		}

		if (inVisible)
		{
			SetState(KAUIState.WAIT_LOAD);
			mInitialized = false;
			KAUICursorManager.SetCursor("Loading");
		}

		if (pCurPetData != null)
		{
			// A pet below the required stage, or no pet at all, gets a message box instead, and
			// the base visibility stays unchanged.
			if (inVisible && pCurPetData.pStage < _RequiredDragonStageForEnabling)
			{
				ShowPetMessage(_PetTeenText.GetLocalizedString());
				KAUICursorManager.SetCursor("Arrow");
			}
			else
			{
				base.SetVisibility(inVisible);
				KAWidget skillNameItem = FindItem("TxtDragonName");
				
				if (skillNameItem != null)
				{
					skillNameItem.SetText(pCurPetData.Name);
				}
			}
		}
		else if (inVisible)
		{
			ShowPetMessage(_NoPetText.GetLocalizedString());
			KAUICursorManager.SetCursor("Arrow");
		}
		else
		{
			base.SetVisibility(inVisible);
		}

		// Every hide path ends by restoring the journal close button and saving.
		if (!inVisible)
    	{
			_JournalUI.FindItem("CloseBtn").SetVisibility(true);
			if (mCloseBtn != null)
			{
				mCloseBtn.SetVisibility(false);
			}
			Save();
    	}
	}

	/// <summary>
	/// Widgets are named by their index in inSkills. Equips are slotted before ProcessDependency
	/// because that method skips widgets that are already in a slot.
	/// </summary>
	private void InitializeSkills(DragonSkill[] inSkills)
	{
		if (inSkills == null || inSkills.Length == 0)
		{
			return;
		}
		
		for (int i = 0; i < inSkills.Length; i ++)
		{
			DragonSkill skill = inSkills[i];
			if (skill == null)
				continue;
			//Create skill items
			CreateSkillWidget(skill, "SkillSlot_" + i);
		}
		
		InitializeEquippedSkills();
		ProcessDependency();
		CreateArrows();
		
		// True when no widget has a level above 0; the first widget then gets one point into slot
		// 1.
		if (IsFirstTime())
		{
			AwardInitialItem(mSkillItemDisplayWidgets[0], 1);
		}

		// Separate from _RequiredDragonStageForEnabling: pets that can open the tree but are below
		// ADULT see the lock overlay.
		if ((SanctuaryManager.pCurPetData.pStage) < RaisedPetStage.ADULT)
		{
			mLockedAdultsOnlyBackground.SetVisibility(true);
		}
	}
	
	private bool IsFirstTime()
	{
		foreach (KAWidget widget in mSkillItemDisplayWidgets)
		{
			DragonSkillData userData = GetDragonSkillData(widget);
			if (userData != null && userData._Level > 0)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Builds or reuses the widget for one skill and loads its saved level, which also charges that
	/// level's points against the balance.
	/// </summary>
	private KAWidget CreateSkillWidget(DragonSkill inDragonSkillRef, string inSkillWidgetName)
	{
		KAWidget templateWidget = (inDragonSkillRef._Equippable) ? mSkillActiveTemplate : mSkillPassiveTemplate;

		//Find all the level the current user has and load that
		RaisedPetSkill skillData = pCurPetData.GetSkillData(inDragonSkillRef._Name);
		
		DragonSkill.DragonSkillLevel curLevelData = null;
		if (skillData != null && skillData.Value >= 0)
		{
			AddUserDragonSkill(inDragonSkillRef._SkillID, (int)skillData.Value);
			curLevelData = inDragonSkillRef.GetLevelFromIdx((int)skillData.Value);
			// Saved levels take off the points they cost, the same sum a reset gives back, e.g. a
			// saved level 2 takes 1 + 2 points.
			AddAvailablePoints(GetInvestedPointRecursively(inDragonSkillRef._Name, (int)skillData.Value) * -1, inDragonSkillRef._Group);
		}

		//Get the customized position
		Vector2 outPos;
		Vector2 outIndex;
		// The saved level and the point charge above have already been applied, so they count even
		// when the skill gets no widget.
		if(!GetSkillItemPos(inDragonSkillRef._SkillID, out outPos, out outIndex))
		{
			return null;
		}

		// A widget kept from an earlier opening is found by skill name and refilled rather than
		// duplicated.
		KAWidget skillItemWidget = GetWidgetFromSkillName(inDragonSkillRef._Name);

		//Add a new widget
		if (skillItemWidget == null && templateWidget != null)
		{
			skillItemWidget = DuplicateWidget(templateWidget);
			KAWidget skillIcon = skillItemWidget.FindChildItem("SkillIcon");
			skillIcon.SetVisibility(true);
			skillItemWidget.SetVisibility(true);
		}
		
		if (skillItemWidget == null)
		{
			return null;
		}
		
		skillItemWidget.name = inSkillWidgetName;
		skillItemWidget.transform.parent = templateWidget.transform.parent;

		// Only equippable skills whose group index falls inside _TreeColors are tinted.
		if ((int) inDragonSkillRef._Group < _TreeColors.Length && inDragonSkillRef._Equippable)
		{
			skillItemWidget.pBackground.color = _TreeColors[(int ) inDragonSkillRef._Group];
		}
		
		// A widget kept from an earlier opening is already listed.
		if (!mSkillItemDisplayWidgets.Contains(skillItemWidget))
		{
			AddWidget(skillItemWidget);
			mSkillItemDisplayWidgets.Add(skillItemWidget);
		}
		
		//Set user data
		DragonSkillUserData skillUserData = new DragonSkillUserData(inDragonSkillRef, curLevelData != null ? curLevelData._ID : 0);
		skillItemWidget.SetUserData(skillUserData);

		if (!string.IsNullOrEmpty(inDragonSkillRef._SpriteName))
		{
			KAWidget skillIcon = skillItemWidget.FindChildItem("SkillIcon");
			if (skillIcon != null && skillIcon.pBackground != null)
				skillIcon.pBackground.UpdateSprite(inDragonSkillRef._SpriteName);
		}
		
		skillItemWidget.SetVisibility(true);
		//Set the position
		skillItemWidget.SetPosition(outPos.x, outPos.y);
		
		UpdateSkillWidget(skillItemWidget);

		return skillItemWidget;
	}

	/// <summary>
	/// Puts each of the pet's saved equips into its saved slot, skipping skills that have no tree
	/// widget.
	/// </summary>
	private void InitializeEquippedSkills()
	{
		List<EquippedDragonSkill> equippedSkillList = DragonSkill.GetEquippedSkills(SanctuaryManager.pCurPetData);
		if (equippedSkillList == null || equippedSkillList.Count == 0)
		{
			return;
		}
		
		foreach (EquippedDragonSkill skillRef in equippedSkillList)
		{
			//Fetch the widget
			if (skillRef._Skill == null)
				continue;
			
			KAWidget skillItemWidget = GetWidgetFromSkillName(skillRef._Skill._Name);
			if (skillItemWidget == null)
				continue;
			
			DragonSkillData userData = GetDragonSkillData(skillItemWidget);
			if (userData == null)
				continue;

			mTalentTreeSlotsManager.PushItemToSlot(skillRef._SlotID, skillItemWidget);
			UpdateSkillWidget(skillItemWidget);
		}
	}

	/// <summary>
	/// The first layout entry for the skill wins. Example: start (-70,-30), STAMINA (index 1),
	/// _Index (2,1) gives x = -70 + 235 + 160 = 325 and y = -(-30 + 78) = -48. Groups other than
	/// the three use index 0.
	/// </summary>
	private bool GetSkillItemPos(int inSkillID, out Vector2 outPos, out Vector2 outIndex)
	{
		outPos = Vector2.zero;
		outIndex = Vector2.zero;

		if (_SkillItemOffsetPos == null || _SkillItemOffsetPos.Length == 0)
			return false;

		DragonSkill skill = DragonSkill.GetSkillByID(inSkillID);
		if (skill == null)
			return false;

		foreach (SkillItemPos skillItemPos in _SkillItemOffsetPos)
		{
			if (skillItemPos._SkillID != inSkillID)
				continue;

			int groupIndex = 0;

			switch (skill._Group)
			{
				case DragonSkill.TalentGroup.FIRE:
					groupIndex = 0;
					break;
				case DragonSkill.TalentGroup.STAMINA:
					groupIndex = 1;
					break;
				case DragonSkill.TalentGroup.SPEED:
					groupIndex = 2;
					break;
			}

			outPos.x = _SkillStartPos.x + groupIndex * _SkillGroupDist + (skillItemPos._Index.x * _SkillUIDist.x);
			outPos.y = _SkillStartPos.y + (skillItemPos._Index.y * _SkillUIDist.y); outPos.y *= -1.0f;
			outIndex = skillItemPos._Index;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Recomputes interactivity for every widget that is not in a slot; slotted widgets keep their
	/// current flag.
	/// </summary>
	private void ProcessDependency()
	{
		if (mSkillItemDisplayWidgets == null || mSkillItemDisplayWidgets.Count == 0)
		{
			return;
		}

		foreach (KAWidget widgetItem in mSkillItemDisplayWidgets)
		{
			//Check if the current skill is equipped or not
			if (widgetItem == null || (mTalentTreeSlotsManager.FindItemOnSlots(widgetItem) != null))
			{
				continue;
			}

			DragonSkillUserData currentUserData = (DragonSkillUserData) widgetItem.GetUserData();
			DragonSkillData userData = GetDragonSkillData(widgetItem);
			if (userData == null || userData._Skill == null)
				continue;

			// A skill with no dependencies is always interactive here; this branch does not call
			// UpdateSkillWidget, so it does not re-apply the stage check.
			if (userData._Skill._Dependency._SkillDependencyArray.Length == 0)
			{
				currentUserData.pIsItemInteractive = true;
			}
			else
			{
				bool skillMatched = true;
				foreach (DragonSkill.SkillDependency dependency in userData._Skill._Dependency._SkillDependencyArray)
				{
					// Each dependency must be held this session at its required level or higher
					// (IsInHandSkill by ID).
					if (!IsInHandSkill(dependency._SkillID, dependency._SkillLevel))
					{
						if (currentUserData != null)
							currentUserData.pIsItemInteractive = false;
						skillMatched = false;
						break;
					}
				}

				if (!skillMatched)
					continue;
				
				if (currentUserData != null)
					currentUserData.pIsItemInteractive = true;
				// Can clear the flag set just above when the pet stage is too low for the skill.
				UpdateSkillWidget(widgetItem);
			}
		}
	}
	
	/// <summary>
	/// Adds arrow children to each dependent widget, placed relative to the dependency's position.
	/// </summary>
	private void CreateArrows()
	{
		if (mSkillItemDisplayWidgets == null || mSkillItemDisplayWidgets.Count == 0)
		{
			return;
		}
		
		foreach (KAWidget widgetItem in mSkillItemDisplayWidgets)
		{
			DragonSkillData userData = GetDragonSkillData(widgetItem);
			if (userData == null)
				continue;
			
			//Get the current position
			Vector2 currentPos;
			Vector2 currentIndexPos;
			GetSkillItemPos(userData._Skill._SkillID, out currentPos, out currentIndexPos);

			foreach (DragonSkill.SkillDependency dependency in userData._Skill._Dependency._SkillDependencyArray)
			{
				//Find the dependency widget
				Vector2 dependencyPos;
				Vector2 dependencyIndexPos;
				GetSkillItemPos(dependency._SkillID, out dependencyPos, out dependencyIndexPos);

				// Grid difference from the dependent skill to its dependency. Example: current
				// (1,2) and dependency (0,0) give (-1,-2), so a DiagonalRight arrow is added plus
				// a VerticalLong template that uses the VerticalLeftLong offset.
				Vector2 diff = dependencyIndexPos - currentIndexPos;

				List<Vector2> finalOffsetList = new List<Vector2>();
				List<KAWidget> widgetList = new List<KAWidget>();

				if (diff.x < 0)
				{
					widgetList.Add(mSkillConnectArrowTemplates[(int) SkillConnectArrowDirections.SkillTreeConnectDiagonalRight]);
					finalOffsetList.Add(_ArrowData[(int) SkillConnectArrowDirections.SkillTreeConnectDiagonalRight]._Offset);
				}
				else if (diff.x > 0)
				{
					widgetList.Add(mSkillConnectArrowTemplates[(int) SkillConnectArrowDirections.SkillTreeConnectDiagonalLeft]);
					finalOffsetList.Add(_ArrowData[(int) SkillConnectArrowDirections.SkillTreeConnectDiagonalLeft]._Offset);
				}
				else if (diff.x == 0)
				{
					widgetList.Add(mSkillConnectArrowTemplates[(int) SkillConnectArrowDirections.SkillTreeConnectVertical]);
					finalOffsetList.Add(_ArrowData[(int) SkillConnectArrowDirections.SkillTreeConnectVertical]._Offset);
				}

				// A gap of exactly two rows adds a long vertical piece; other row gaps get only
				// the first arrow.
				if (Mathf.Abs(diff.y) == 2)
				{
					widgetList.Add(mSkillConnectArrowTemplates[(int) SkillConnectArrowDirections.SkillTreeConnectVerticalLong]);
					if (diff.x < 0)
					{
						finalOffsetList.Add(_ArrowData[(int) SkillConnectArrowDirections.SkillTreeConnectVerticalLeftLong]._Offset);
					}
					else if (diff.x > 0)
					{
						finalOffsetList.Add(_ArrowData[(int) SkillConnectArrowDirections.SkillTreeConnectVerticalRightLong]._Offset);
					}
					else if (diff.x == 0)
					{
						finalOffsetList.Add(_ArrowData[(int) SkillConnectArrowDirections.SkillTreeConnectVerticalLong]._Offset);
					}
				}

				for (int i = 0; i < finalOffsetList.Count; i ++)
				{
					Vector2 widgetPos = dependencyPos + finalOffsetList[i];
					KAWidget dupWidget = Instantiate(widgetList[i]);
					// Every arrow is named Arrow; DuplicateSkillItem looks children up by this
					// name.
					dupWidget.name = "Arrow";
					dupWidget.SetPosition(widgetPos.x, widgetPos.y);
					dupWidget.SetVisibility(true);
					widgetItem.AddChild(dupWidget);
				}
			}
		}
	}
	
	/// <summary>
	/// Raises a skill one level and pays for it, then slots equippable skills. slotID -1 means any
	/// free slot, and only if the widget is not already slotted.
	/// </summary>
	private void InvestPoint(KAWidget inWidget, int slotID)
	{
		//Check if it's a valid skill item
		if (inWidget == null || !mSkillItemDisplayWidgets.Contains(inWidget))
		{
			return;
		}

		DragonSkillData userData = GetDragonSkillData(inWidget);
		if (userData == null || userData._Skill == null)
			return;

		//Calculate the next level and add points
		DragonSkill.DragonSkillLevel nextLevelData = null;
		UserDragonSkill curSkillData = FindUserDragonSkill(userData._Skill._SkillID);
		if (curSkillData != null)
		{
			nextLevelData = userData._Skill.GetNextSkillLevel(curSkillData._LevelID);
		}

		// With no working record, or when GetNextSkillLevel returns null, the first level is used.
		if (nextLevelData == null)
		{
			nextLevelData = userData._Skill.GetFirstSkillLevel();
		}

		// Points are charged only when the chosen level is not already held. Example: a balance of
		// 3 and a next level costing 5 returns here without spending or slotting.
		if (curSkillData == null || !IsInvested(curSkillData.pID, nextLevelData._ID))
		{
			// A level the balance cannot pay for is not granted.
			if (nextLevelData._Point > _AvailablePoints)
				return;

			DragonSkill skillRef = DragonSkill.GetSkillByID(userData._Skill._SkillID);
			AddAvailablePoints(nextLevelData._Point * -1, skillRef._Group);
			AddUserDragonSkill(userData._Skill._SkillID, nextLevelData._ID);
			userData._Level = nextLevelData._ID;
			
			// Recomputing dependencies here unlocks skills that need this one as soon as it is
			// raised.
			ProcessDependency();	//Its actually cool cause you gonna find skills when you invest 1 point to that item
			UpdateSkillWidget(inWidget);
		}

		if (userData._Skill._Equippable)
		{
			if (slotID == -1)
			{
				if (mTalentTreeSlotsManager.FindItemOnSlots(inWidget) == null)
					mTalentTreeSlotsManager.PushItemToFreeSlot(inWidget);
			}
			else
			{
				mTalentTreeSlotsManager.PushItemToSlot(slotID, inWidget);
			}
		}
	}
	
	/// <summary>
	/// Costs points like any other investment; it only pins the target slot.
	/// </summary>
	private void AwardInitialItem(KAWidget inWidget, int inSlotID)
	{
		InvestPoint(inWidget, inSlotID);
	}

	private bool IsEquippable(KAWidget inWidget)
	{
		if (inWidget == null || !mSkillItemDisplayWidgets.Contains(inWidget))
		{
			return false; //Blank slot
		}

		DragonSkillData userData = GetDragonSkillData(inWidget);
		if (userData == null || userData._Skill == null)
			return false;
		
		return userData._Skill._Equippable;
	}
	
	/// <summary>
	/// Linear search by skill name; the first match wins.
	/// </summary>
	private KAWidget GetWidgetFromSkillName(string inSkillName)
	{
		if (string.IsNullOrEmpty(inSkillName))
			return null;
		
		foreach (KAWidget widget in mSkillItemDisplayWidgets)
		{
			DragonSkillData userData = GetDragonSkillData(widget);
			if (userData != null && userData._Skill != null && userData._Skill._Name == inSkillName)
			{
				return widget;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Adds up the full cost of each session skill in the group and stops as soon as the total
	/// reaches inPoint. A non-positive inPoint gives true.
	/// </summary>
	private bool HasInvestedOnTalentGroup(DragonSkill.TalentGroup inGroup, int inPoint)
	{
		if (inPoint <= 0)
			return true;

		//Get all the user skill items
		int totalInvested = 0;
		

		DragonSkill[] skills = DragonSkill.GetSkillsByPetID(pCurPetData.PetTypeID);
		if (skills == null || skills.Length == 0)
			return false;

		foreach (DragonSkill skill in skills)
		{
			if (skill == null || skill._Group != inGroup)
				continue;
			
			UserDragonSkill skillData = FindUserDragonSkill(skill._SkillID);
			if (skillData == null)
				continue;

			totalInvested += GetInvestedPointRecursively(skill._Name, skillData._LevelID);

			if (totalInvested >= inPoint)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Total cost of reaching inLevel: this level's points plus every earlier level's. It ends when
	/// GetPrevSkillLevel returns null or the same level. Example: costs 1, 2, 3 at level 3 give 3 +
	/// 2 + 1 = 6.
	/// </summary>
	private int GetInvestedPointRecursively(string inSkillName, int inLevel)
	{
		if (string.IsNullOrEmpty(inSkillName))
			return 0;

		DragonSkill skill = DragonSkill.GetSkillByName(inSkillName);
		if (skill == null)
			return 0;

		DragonSkill.DragonSkillLevel curLevel = skill.GetLevelFromIdx(inLevel);
		if (curLevel == null)
			return 0;

		DragonSkill.DragonSkillLevel prevLevel = skill.GetPrevSkillLevel(inLevel);
		if (prevLevel == null || (prevLevel._ID == inLevel))
			return curLevel._Point;
		
		return curLevel._Point + GetInvestedPointRecursively(inSkillName, prevLevel._ID);
	}

	/// <summary>
	/// Refreshes the label from the widget's level and clears interactivity when the pet stage is
	/// too low.
	/// </summary>
	private void UpdateSkillWidget(KAWidget inWidget)
	{
		if (inWidget == null)
			return;

		DragonSkillUserData userData = (DragonSkillUserData) inWidget.GetUserData();
		DragonSkillData skillData = GetDragonSkillData(inWidget);
		if (skillData == null || skillData._Skill == null || skillData._Skill._SkillLevels.Length == 0)
			return;

		DragonSkill.DragonSkillLevel skillLevel = skillData.GetLevel();
		if (skillLevel != null)
		{
			inWidget.SetText(skillLevel._DisplayName);

			// The group tint applies when the level ID is beyond the last index. Example: with
			// three levels, ID 3 or above.
			if (skillLevel._ID > skillData._Skill._SkillLevels.Length - 1)
			{
				inWidget.GetLabel().color = _TreeColors[(int) skillData._Skill._Group];
			}
		}
		else
		{
			inWidget.SetText(skillData._Skill._NotInvestedText);
			inWidget.GetLabel().color = Color.white;
		}
		
		if (skillData._Skill != null && !skillData.CanUseInLevel(pCurrentDragonLevel, SanctuaryManager.pCurPetData.pStage))
		{
			userData.pIsItemInteractive = false;
		}
	}

	/// <summary>
	/// A positive inPoint is a refund and a negative one a charge; the group counter gets the
	/// opposite sign. Example: balance 10 with -4 gives 6, and with -15 gives 0.
	/// </summary>
	private void AddAvailablePoints(int inPoint, DragonSkill.TalentGroup inGroup, bool inReset = false)
	{
		if (inGroup != DragonSkill.TalentGroup.NONE)
		{
			mTalentTreePoints.AddInvestedPoint(inGroup, inPoint * -1);
			UpdateSkillBars();
		}

		_AvailablePoints = inReset ? inPoint : Mathf.Max(0, _AvailablePoints + inPoint);
		if (mAvailablePointItem != null)
		{
			mAvailablePointItem.SetText(_AvailablePointsText.GetLocalizedString() + _AvailablePoints);
		}
	}

	private void UpdateSkillBars()
	{
		for (int i = 0; i < mSkillProgressBars.Length; i ++)
		{
			float percent = mTalentTreePoints.pCurrentScorePerGroupArray[i];
			
			// Negative totals leave the bar as it is. Example: 10 points fill a quarter of the
			// bar.
			if (percent >= 0f)
			{
				// A group total of 40 points fills the bar, and a zero total empties it.
				mSkillProgressBars[i].SetProgressLevel(percent / 40f);
			}
		}
	}
	
	/// <summary>
	/// Refunds every session level of every skill and then grants the first widget's free point
	/// again.
	/// </summary>
	private void ResetAllEquippedPoints()
	{
		foreach (KAWidget widget in mSkillItemDisplayWidgets)
		{
			DragonSkillData userData = GetDragonSkillData(widget);
			if (userData != null && userData._Skill != null)
			{
				DragonSkill skillRef = userData._Skill;
				UserDragonSkill skillData = FindUserDragonSkill(skillRef._SkillID);

				if (skillData != null)
				{
					DragonSkill.DragonSkillLevel skillLevel = skillRef.GetLevelFromIdx(skillData._LevelID);
					DragonSkill.DragonSkillLevel prevLevel = null;
					// Walks down with GetPrevSkillLevel, crediting each level, until it returns
					// the same level. Example: at level 3 with costs 3, 2, 1 this credits 6.
					do
					{
						prevLevel = skillLevel;
						//Credit points back
						AddAvailablePoints(skillLevel._Point, skillRef._Group);
						skillLevel = skillRef.GetPrevSkillLevel(skillLevel._ID);
					} while(skillLevel._ID != prevLevel._ID);
					
					//Whatever happens store it
					RemoveUserDragonSkill(skillRef._SkillID, !mReset);
					
					//Update the widget
					userData._Level = 0;
					UpdateSkillWidget(widget);
				}
			}
		}
		
		AwardInitialItem(mSkillItemDisplayWidgets[0], 1);
	}

	/// <summary>
	/// Reached by name, through the _OKMessage string in ShowPetMessage, so a rename breaks the
	/// link.
	/// </summary>
	private void OnNoPetMessageOkClick()
	{
		Destroy(mUiGenericDB.gameObject);
		mUiGenericDB = null;
		SetVisibility(false);
	}

	/// <summary>
	/// Opens one exclusive box with only the OK button visible; its handler clears mUiGenericDB and
	/// hides the panel.
	/// </summary>
	private void ShowPetMessage(string inText)
	{
		if (mUiGenericDB != null)
		{
			return;
		}
		
		mUiGenericDB = GameUtilities.CreateKAUIGenericDB("PfKAUIGenericDB", "Dragon Confirmation");
		mUiGenericDB._MessageObject = gameObject;
		mUiGenericDB._OKMessage = "OnNoPetMessageOkClick";
		
		mUiGenericDB.SetText(inText, false);
		mUiGenericDB.SetButtonVisibility(false, false, true, false);
		
		KAUI.SetExclusive(mUiGenericDB);
	}

	/// <summary>
	/// Drops the session's changes before closing, so Save finds nothing to write.
	/// </summary>
	private void GoBack()
	{
		mEquippedSkills.Clear();
		ClearUserDragonSkill();
		_JournalUI.CloseTalentTree();
	}

	/// <summary>
	/// True when the session holds the skill at the data's level or higher; with inCheckLevel
	/// false, holding it at all is enough.
	/// </summary>
	private bool IsInHandSkill(DragonSkillData inUserData, bool inCheckLevel = true)
	{
		if (inUserData == null || inUserData._Skill == null)
			return false;

		UserDragonSkill skillData = FindUserDragonSkill(inUserData._Skill._SkillID);
		if (skillData == null)
			return false;
		
		return inCheckLevel ? (inUserData._Level <= skillData._LevelID) : true;
	}

	private bool IsInHandSkill(KAWidget inWidget, bool inCheckLevel = true)
	{
		DragonSkillData userData = GetDragonSkillData(inWidget);
		return IsInHandSkill(userData, inCheckLevel);
	}

	/// <summary>
	/// Used by ProcessDependency: true when the session holds the skill at inLevel or higher.
	/// </summary>
	private bool IsInHandSkill(int inSkillID, int inLevel)
	{
		UserDragonSkill skillData = FindUserDragonSkill(inSkillID);

		return (skillData == null) ? false : (inLevel <= skillData._LevelID);
	}

	private DragonSkillData GetDragonSkillData(KAWidget inWidget)
	{
		if (inWidget == null)
			return null;
		
		DragonSkillUserData userData = (DragonSkillUserData)inWidget.GetUserData();
		if (userData == null)
			return null;
		
		return userData.pData;
	}

	private void DumpData()
	{
		DragonSkill.DumpSkills();
		DumpUserDragonSkillData();
		DumpEquippedSkills();
	}

	/// <summary>
	/// A record with a negative level counts as not invested.
	/// </summary>
	private bool IsInvested(int inID)
	{
		UserDragonSkill skillData = FindUserDragonSkill(inID);
		
		if (skillData != null)
			return !(skillData._LevelID < 0);
		
		return false;
	}

	private bool IsInvested(int inID, int inLevel)
	{
		UserDragonSkill skillData = FindUserDragonSkill(inID);
		
		if (skillData == null)
			return false;
		
		return !(skillData._LevelID < 0) && (inLevel <= skillData._LevelID);
	}
	
	/// <summary>
	/// Linear search; the first record with the ID wins.
	/// </summary>
	private UserDragonSkill FindUserDragonSkill(int inID)
	{
		foreach (UserDragonSkill skillData in mUserDragonSkill)
		{
			if (skillData != null && skillData.pID == inID)
			{
				return skillData;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Keeps a single record per skill and only ever raises its level. Example: recorded 2, then
	/// adding 1, stays at 2.
	/// </summary>
	private void AddUserDragonSkill(int inID, int inLevelID)
	{
		UserDragonSkill skillData = FindUserDragonSkill(inID);
		if (skillData != null)
		{
			if (skillData._LevelID < inLevelID)
				skillData._LevelID = inLevelID;
		}
		else
		{
			mUserDragonSkill.Add(new UserDragonSkill(inID, inLevelID));
		}
	}

	/// <summary>
	/// In session mode, a skill whose working level equals its saved level is kept. Otherwise the
	/// record is removed and then re-added at the saved level. Example: saved 1 and working 3
	/// becomes 1.
	/// </summary>
	private bool RemoveUserDragonSkill(int inID, bool inCurrentSession = true)
	{
		//Return if the saved one is greater, Reset spell is not allowed
        UserDragonSkill skillData = FindUserDragonSkill(inID);
		if (skillData == null)
			return false;
		
		RaisedPetSkill savedSkillData = null;
		if (inCurrentSession)
		{
			DragonSkill skill = DragonSkill.GetSkillByID(inID);
			if (skill == null)
				return false;

			savedSkillData = pCurPetData.GetSkillData(skill._Name);
			if (savedSkillData != null && (int) savedSkillData.Value >= 0 && (int) savedSkillData.Value == skillData._LevelID)
				return false;
		}

		if (mUserDragonSkill.Remove(skillData))
		{
			if (inCurrentSession && savedSkillData != null)
			{
				AddUserDragonSkill(inID, (int) savedSkillData.Value);
			}
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Also clears mEquippedSkills.
	/// </summary>
	private void ClearUserDragonSkill()
	{
		mEquippedSkills.Clear();
		mUserDragonSkill.Clear();
	}
	
	/// <summary>
	/// Writes each working level to the pet by skill name; records whose skill ID is unknown are
	/// skipped.
	/// </summary>
	private void SyncUserDragonSkill(RaisedPetData inPetData)
	{
		foreach (UserDragonSkill skillData in mUserDragonSkill)
		{
			DragonSkill skillRef = DragonSkill.GetSkillByID(skillData.pID);
			if (skillRef != null)
			{
				inPetData.UpdateSkillData(skillRef._Name, skillData._LevelID, false);
			}
		}
	}

	/// <summary>
	/// Refuses a level above the working level. It keeps one entry per skill and per slot:
	/// equipping skill 7 to slot 1 drops skill 7's old entry and whatever entry held slot 1.
	/// </summary>
	private void EquipSkill(int inSkillID, int inLevelID, int inSlotID)
	{
		UserDragonSkill skillData = FindUserDragonSkill(inSkillID);
		if (skillData != null && skillData._LevelID < inLevelID)
		{
			Debug.LogWarning("Unable to add skill!!");
			return;
		}
		
		EquippedDragonSkill equippedSkillData = FindEquippedSkill(inSkillID);
		if (equippedSkillData != null)
		{
			mEquippedSkills.Remove(equippedSkillData);
		}
		
		equippedSkillData = FindEquippedSkillBySlotID(inSlotID);
		if (equippedSkillData != null)
		{
			mEquippedSkills.Remove(equippedSkillData);
		}
		
		mEquippedSkills.Add(new EquippedDragonSkill(DragonSkill.GetSkillByID(inSkillID), inSlotID));
	}

	/// <summary>
	/// With inCurrentSession false the entry is simply removed. In session mode nothing happens
	/// unless saved data exists, an equip saved at the working level is kept, and otherwise the
	/// saved equip is restored after removal.
	/// </summary>
	private EquippedDragonSkill UnequipSkill(int inID, bool inCurrentSession = true)
	{
		//Return if the saved one is greater, Reset spell is not allowed
		EquippedDragonSkill equippedSkillData = FindEquippedSkill(inID);
		if (equippedSkillData == null)
			return null;

		UserDragonSkill currentSkillData = FindUserDragonSkill(inID);
		if (currentSkillData == null)
			return null;

		EquippedDragonSkill savedSkill = null;
		RaisedPetSkill savedSkillData = pCurPetData.GetSkillData(equippedSkillData._Skill._Name);
		if (inCurrentSession)
		{
			DragonSkill skill = DragonSkill.GetSkillByID(inID);
			if (skill == null)
				return null;
			
			if (savedSkillData == null)
				return null;

			savedSkill = DragonSkill.FindEquippedSkillByName(pCurPetData, skill._Name);
			if (savedSkill != null && savedSkill._Skill != null && currentSkillData._LevelID == (int) savedSkillData.Value)
				return null;
		}
		
		if (mEquippedSkills.Remove(equippedSkillData))
		{
			if (savedSkill != null && savedSkillData != null && inCurrentSession)
			{
				EquipSkill(inID, (int) savedSkillData.Value, savedSkill._SlotID);
			}
		}

		return equippedSkillData;
	}

	/// <summary>
	/// Compares only the working level; mEquippedSkills is not read.
	/// </summary>
	private bool IsEquipped(int inID, int inLevelID)
	{
		UserDragonSkill skillData = FindUserDragonSkill(inID);
		
		if (skillData == null)
			return false;
		
		return skillData._LevelID == inLevelID;
	}

	private bool IsEquipped(int inID)
	{
		return FindEquippedSkill(inID) != null;
	}
	
	private EquippedDragonSkill FindEquippedSkill(int inID)
	{
		if (mEquippedSkills == null || mEquippedSkills.Count == 0)
			return null;
		
		foreach (EquippedDragonSkill skill in mEquippedSkills)
		{
			if (skill._Skill._SkillID == inID)
			{
				return skill;
			}
		}
		
		return null;
	}
	
	private EquippedDragonSkill FindEquippedSkillBySlotID(int inSlotID)
	{
		if (mEquippedSkills == null || mEquippedSkills.Count == 0)
			return null;
		
		foreach (EquippedDragonSkill skill in mEquippedSkills)
		{
			if (skill._SlotID == inSlotID)
			{
				return skill;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Renders a temporary copy of the pet far from the scene at 0.3 scale through a picture
	/// camera, copies the image into mDragonPicture, and then destroys both the copy and the
	/// camera.
	/// </summary>
	private void TakeAShot(GameObject inCurrentPet)
	{
		GameObject myCurrentPet = Instantiate(inCurrentPet);
		
		myCurrentPet.transform.position = new Vector3(5000, 5000, 5000);
		myCurrentPet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		GameObject pictureCameraPrefab = RsResourceManager.LoadAssetFromResources("PfPictureCameraPet") as GameObject;
		GameObject pictureCameraInst = Instantiate(pictureCameraPrefab) as GameObject;
		AvPictureCamera avPictureCamera = pictureCameraInst.GetComponent<AvPictureCamera>();
		
		int myCurrentPetLayer = myCurrentPet.layer;
		// The copy is moved to the Avatar layer for the shot, then returned to its own layer.
		UtUtilities.SetLayerRecursively(myCurrentPet, LayerMask.NameToLayer("Avatar"));

		Vector3 createPointCameraPos = myCurrentPet.transform.TransformPoint(SanctuaryManager.pInstance._PicturePositionOffset);
		avPictureCamera.transform.position = createPointCameraPos;
		avPictureCamera.transform.LookAt(myCurrentPet.transform.TransformPoint(SanctuaryManager.pInstance._PictureLookAtOffset), Vector3.up);
		avPictureCamera.OnTakePicture(myCurrentPet, false);
		UtUtilities.SetLayerRecursively(myCurrentPet, myCurrentPetLayer);
		
		Texture2D picture = new Texture2D(pictureCameraInst.camera.targetTexture.width, 
		                                  pictureCameraInst.camera.targetTexture.height, 
		                                  TextureFormat.ARGB32, 
		                                  false);
		avPictureCamera.OnCopyRenderBuffer(picture);
		mDragonPicture.SetTexture(picture, false, null);
		Destroy(pictureCameraInst);
		Destroy(myCurrentPet);
	}

	/// <summary>
	/// Writes each working equip with the skill's working level; equips whose skill has no working
	/// record are skipped. It must run before the working lists are cleared.
	/// </summary>
	public void SyncEquippedSkills()
	{
		foreach (EquippedDragonSkill equippedSkill in mEquippedSkills)
		{
			DragonSkill skillRef = DragonSkill.GetSkillByID(equippedSkill._Skill._SkillID);
			if (skillRef != null)
			{
				UserDragonSkill skillData = FindUserDragonSkill(skillRef._SkillID);
				if (skillData == null)
					continue;

				DragonSkill.EquipDragonSkill(pCurPetData, skillRef._Name, skillData._LevelID, equippedSkill._SlotID);
			}
		}
	}

	/// <summary>
	/// Equips the widget's skill at its displayed level into the given slot and recomputes which
	/// skills are interactive.
	/// </summary>
	public void EquipSkillItem(KAWidget inWidget, int inSlotID)
	{
		DragonSkillData userData = GetDragonSkillData(inWidget);
		if (userData != null && userData._Skill != null)
		{
			EquipSkill(userData._Skill._SkillID, userData._Level, inSlotID);
			ProcessDependency();
		}
	}

	/// <summary>
	/// Removes the equip in non-session mode, so no saved equip is restored.
	/// </summary>
	public void UnequipSkillItem(KAWidget inWidget)
	{
		DragonSkillData userData = GetDragonSkillData(inWidget);
		if (userData != null && userData._Skill != null)
		{
			UnequipSkill(userData._Skill._SkillID, false);
		}
	}

	/// <summary>
	/// Logs the working equip list as skill ID and slot pairs.
	/// </summary>
	public void DumpEquippedSkills()
	{
		Debug.Log("****************** Locally saved active data *************************");
		foreach (EquippedDragonSkill savedData in mEquippedSkills)
		{
			Debug.Log("Data " + savedData._Skill._SkillID + " - " + savedData._SlotID);
		}
		Debug.Log("****************** EOF Locally saved active data *************************");
	}

	/// <summary>
	/// Logs the working level list as skill ID and level pairs.
	/// </summary>
	public void DumpUserDragonSkillData()
	{
		Debug.Log("****************** Locally saved data *************************");
		foreach (UserDragonSkill savedData in mUserDragonSkill)
		{
			Debug.Log("Data " + savedData.pID + " - " + savedData._LevelID);
		}
		Debug.Log("****************** EOF Locally saved data *************************");
	}
}
