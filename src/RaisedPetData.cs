using System.Collections.Generic;

/// <summary>
/// A pet the player raises, as the server keeps it: its skill levels and equipped skills.
/// </summary>
public class RaisedPetData
{
	public int RaisedPetID;
	public string Name;
	public int PetTypeID;
	public List<RaisedPetSkill> Skills = new List<RaisedPetSkill>();
	/// <summary>Key: the skill's name; Value: its slot.</summary>
	public List<RaisedPetSkill> EquippedSkills = new List<RaisedPetSkill>();

	RaisedPetStage mStage;

	public RaisedPetStage pStage
	{
		get { return mStage; }
		set { mStage = value; }
	}

	/// <summary>
	/// The pet of that id on the server, or null.
	/// </summary>
	public static RaisedPetData Load(int inRaisedPetID)
	{
		GameServer.Pet pet = GameServer.GetPet(inRaisedPetID);
		if (pet == null)
			return null;

		RaisedPetData data = new RaisedPetData { RaisedPetID = pet.ID, Name = pet.Name, PetTypeID = pet.PetTypeID, pStage = (RaisedPetStage)pet.Stage };
		foreach (KeyValuePair<string, float> skill in pet.Skills)
			data.Skills.Add(new RaisedPetSkill { Key = skill.Key, Value = skill.Value });
		foreach (KeyValuePair<string, int> skill in pet.EquippedSkills)
			data.EquippedSkills.Add(new RaisedPetSkill { Key = skill.Key, Value = skill.Value });
		return data;
	}

	public RaisedPetSkill GetSkillData(string inSkillName)
	{
		return Skills.Find(s => s.Key == inSkillName);
	}

	public void UpdateSkillData(string inSkillName, float inValue, bool inSave)
	{
		RaisedPetSkill skill = GetSkillData(inSkillName);
		if (skill == null)
		{
			skill = new RaisedPetSkill { Key = inSkillName };
			Skills.Add(skill);
		}
		skill.Value = inValue;

		if (inSave)
			SaveData();
	}

	public void SaveData()
	{
		GameServer.Pet pet = new GameServer.Pet { ID = RaisedPetID, Name = Name, PetTypeID = PetTypeID, Stage = (int)pStage };
		foreach (RaisedPetSkill skill in Skills)
			pet.Skills[skill.Key] = skill.Value;
		foreach (RaisedPetSkill skill in EquippedSkills)
			pet.EquippedSkills[skill.Key] = (int)skill.Value;
		GameServer.SavePet(pet);
	}
}
