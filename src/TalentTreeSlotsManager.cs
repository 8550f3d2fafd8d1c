using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The talent tree's active skill slots, each showing the name of its skill. A skill entering or
/// leaving a slot is equipped or unequipped on the tree; a skill dragged out of a slot follows the
/// cursor.
/// </summary>
public class TalentTreeSlotsManager : KAMonoBase
{
	public class Slot
	{
		int mID;
		KAWidget mSlotWidget;
		public KAWidget pItem;

		public Slot(int inID, KAWidget inSlotWidget)
		{
			mID = inID;
			mSlotWidget = inSlotWidget;
		}

		public int pID
		{
			get { return mID; }
		}

		public KAWidget pSlotWidget
		{
			get { return mSlotWidget; }
		}
	}

	/// <summary>
	/// A dragged copy's data: the skill widget it stands for, and the slot it left, if any.
	/// </summary>
	public class DragUserItemData : KAWidgetUserData
	{
		public KAWidget _Source;
		public Slot _SourceSlot;

		public DragUserItemData(KAWidget inSource, Slot inSourceSlot)
		{
			_Source = inSource;
			_SourceSlot = inSourceSlot;
		}
	}

	public string[] _SlotNames = new string[] { "ActiveSkillSlot1", "ActiveSkillSlot2", "ActiveSkillSlot3" };

	List<Slot> mSlots = new List<Slot>();
	UiTalentTree mUI;

	void Awake()
	{
		mUI = GetComponent<UiTalentTree>();
		for (int i = 0; i < _SlotNames.Length; ++i)
			mSlots.Add(new Slot(i + 1, mUI.FindItem(_SlotNames[i])));
	}

	public Slot FindItemOnSlots(KAWidget inItem)
	{
		return mSlots.Find(s => s.pItem == inItem);
	}

	public void PushItemToSlot(int inSlotID, KAWidget inItem)
	{
		Slot slot = mSlots.Find(s => s.pID == inSlotID);
		if (slot == null || inItem == null)
			return;

		Slot oldSlot = FindItemOnSlots(inItem);
		if (oldSlot != null && oldSlot != slot)
			Clear(oldSlot);
		if (slot.pItem != null && slot.pItem != inItem)
			RemoveItem(slot);

		slot.pItem = inItem;
		slot.pSlotWidget.SetText(((UiTalentTree.DragonSkillUserData)inItem.GetUserData()).pData._Skill._Name);
		mUI.EquipSkillItem(inItem, inSlotID);
	}

	public void PushItemToFreeSlot(KAWidget inItem)
	{
		Slot freeSlot = mSlots.Find(s => s.pItem == null);
		if (freeSlot != null)
			PushItemToSlot(freeSlot.pID, inItem);
	}

	public void RemoveItemFromAllSlots()
	{
		foreach (Slot slot in mSlots)
		{
			if (slot.pItem != null)
				RemoveItem(slot);
		}
	}

	void RemoveItem(Slot inSlot)
	{
		mUI.UnequipSkillItem(inSlot.pItem);
		Clear(inSlot);
	}

	void Clear(Slot inSlot)
	{
		inSlot.pItem = null;
		inSlot.pSlotWidget.SetText(string.Empty);
	}

	/// <summary>
	/// Dragging a slot's skill takes it out of the slot on a copy that follows the cursor.
	/// </summary>
	public void OnDrag(KAWidget inWidget, Vector2 inDelta)
	{
		Slot slot = mSlots.Find(s => s.pSlotWidget == inWidget);
		if (slot == null || slot.pItem == null || mUI.pCursorItem != null)
			return;

		KAWidget source = slot.pItem;
		KAWidget cursorItem = mUI.DuplicateSkillItem(source);
		cursorItem.SetUserData(new DragUserItemData(source, slot));
		RemoveItem(slot);
		cursorItem.AttachToCursor(0, 0);
		mUI.pCursorItem = cursorItem;
		mUI.pIsDragItemAttachedToCursor = true;
	}

	/// <summary>
	/// A dragged skill dropped on a slot goes in it.
	/// </summary>
	public void OnDrop(KAWidget inDroppedWidget, KAWidget inTargetWidget)
	{
		Slot slot = mSlots.Find(s => s.pSlotWidget == inTargetWidget);
		if (slot == null || mUI.pCursorItem == null)
			return;

		DragUserItemData data = (DragUserItemData)mUI.pCursorItem.GetUserData();
		PushItemToSlot(slot.pID, data._Source);
	}

	/// <summary>
	/// A click on a slot takes its skill out.
	/// </summary>
	public void OnLeftClick(KAWidget inWidget)
	{
		Slot slot = mSlots.Find(s => s.pSlotWidget == inWidget);
		if (slot != null && slot.pItem != null)
			RemoveItem(slot);
	}
}
