using UnityEngine;

/// <summary>
/// The player's dragon in the scene. Its skill objects are children named after the skills.
/// </summary>
public class SanctuaryPet : KAMonoBase
{
	/// <summary>
	/// Shows the skill objects of the skills the dragon has equipped, and hides the others.
	/// </summary>
	public void EquipSkillObjects()
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(DragonSkill.pDragonSkills.Exists(e => e._Skill != null && e._Skill._Name == child.name));
	}
}
