using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A dragon skill of the talent tree, read from the skills data file: its levels with their point
/// costs, and the skills it depends on. A pet's levels and equipped skills are kept in its data.
/// </summary>
public class DragonSkill
{
	public enum TalentGroup
	{
		FIRE,
		STAMINA,
		SPEED,
		NONE,
	}

	public class DragonSkillLevel
	{
		public int _ID;
		public int _Point;
		public string _DisplayName;
	}

	public class SkillDependency
	{
		public int _SkillID;
		public int _SkillLevel;
	}

	public class SkillDependencyData
	{
		public SkillDependency[] _SkillDependencyArray = new SkillDependency[0];
	}

	public int _SkillID;
	public int _PetTypeID;
	public string _Name;
	public LocaleString _Description;
	public TalentGroup _Group;
	public bool _Equippable;
	public string _SpriteName;
	public string _NotInvestedText;
	public DragonSkillLevel[] _SkillLevels;
	public RaisedPetStage _StageRequired;
	public SkillDependencyData _Dependency = new SkillDependencyData();

	static DragonSkill[] mSkills = null;
	static List<EquippedDragonSkill> mDragonSkills = new List<EquippedDragonSkill>();

	static DragonSkill[] pSkills
	{
		get
		{
			if (mSkills == null)
			{
				TextAsset data = (TextAsset)RsResourceManager.LoadAssetFromResources("DragonSkills");
				mSkills = (DragonSkill[])new XmlSerializer(typeof(DragonSkill[]), new XmlRootAttribute("DragonSkills")).Deserialize(new StringReader(data.text));
			}
			return mSkills;
		}
	}

	/// <summary>
	/// The level with that id, or null.
	/// </summary>
	public DragonSkillLevel GetLevelFromIdx(int inLevelID)
	{
		return Array.Find(_SkillLevels, l => l._ID == inLevelID);
	}

	public DragonSkillLevel GetFirstSkillLevel()
	{
		return _SkillLevels[0];
	}

	/// <summary>
	/// The level after the one with that id; null after the last.
	/// </summary>
	public DragonSkillLevel GetNextSkillLevel(int inLevelID)
	{
		int index = Array.FindIndex(_SkillLevels, l => l._ID == inLevelID);
		return index >= 0 && index + 1 < _SkillLevels.Length ? _SkillLevels[index + 1] : null;
	}

	/// <summary>
	/// The level before the one with that id; the same level for the first.
	/// </summary>
	public DragonSkillLevel GetPrevSkillLevel(int inLevelID)
	{
		int index = Array.FindIndex(_SkillLevels, l => l._ID == inLevelID);
		return index < 0 ? null : _SkillLevels[Math.Max(0, index - 1)];
	}

	public static DragonSkill[] GetSkillsByPetID(int inPetTypeID)
	{
		return Array.FindAll(pSkills, s => s._PetTypeID == inPetTypeID);
	}

	public static DragonSkill GetSkillByID(int inSkillID)
	{
		return Array.Find(pSkills, s => s._SkillID == inSkillID);
	}

	public static DragonSkill GetSkillByName(string inSkillName)
	{
		return Array.Find(pSkills, s => s._Name == inSkillName);
	}

	public static List<EquippedDragonSkill> GetEquippedSkills(RaisedPetData inPetData)
	{
		List<EquippedDragonSkill> equipped = new List<EquippedDragonSkill>();
		foreach (RaisedPetSkill slot in inPetData.EquippedSkills)
			equipped.Add(new EquippedDragonSkill(GetSkillByName(slot.Key), (int)slot.Value));
		return equipped;
	}

	public static EquippedDragonSkill FindEquippedSkillByName(RaisedPetData inPetData, string inSkillName)
	{
		return GetEquippedSkills(inPetData).Find(e => e._Skill != null && e._Skill._Name == inSkillName);
	}

	/// <summary>
	/// Equips the skill in the slot, at the level the pet holds; a skill already in the slot leaves it.
	/// </summary>
	public static void EquipDragonSkill(RaisedPetData inPetData, string inSkillName, int inLevelID, int inSlotID)
	{
		RaisedPetSkill held = inPetData.GetSkillData(inSkillName);
		if (held == null || held.Value < inLevelID)
			return;

		inPetData.EquippedSkills.RemoveAll(e => e.Key == inSkillName || (int)e.Value == inSlotID);
		inPetData.EquippedSkills.Add(new RaisedPetSkill { Key = inSkillName, Value = inSlotID });
	}

	public static void UnequipSkill(RaisedPetData inPetData, string inSkillName)
	{
		inPetData.EquippedSkills.RemoveAll(e => e.Key == inSkillName);
	}

	/// <summary>
	/// The dragon in play takes the skills equipped in its pet data.
	/// </summary>
	public static void SyncDragonWithSkills()
	{
		mDragonSkills = SanctuaryManager.pCurPetData != null ? GetEquippedSkills(SanctuaryManager.pCurPetData) : new List<EquippedDragonSkill>();
	}

	public static List<EquippedDragonSkill> pDragonSkills
	{
		get { return mDragonSkills; }
	}

	public static void DumpSkills()
	{
		foreach (DragonSkill skill in pSkills)
			Debug.Log("Skill " + skill._SkillID + " - " + skill._Name);
	}
}
