/// <summary>
/// A skill in one of the pet's active slots.
/// </summary>
public class EquippedDragonSkill
{
	public DragonSkill _Skill;
	public int _SlotID;

	public EquippedDragonSkill(DragonSkill inSkill, int inSlotID)
	{
		_Skill = inSkill;
		_SlotID = inSlotID;
	}
}
