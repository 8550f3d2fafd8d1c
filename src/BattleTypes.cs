/// <summary>
/// Enumerations for battle action kinds, whose turn it is, and which side a unit belongs to.
/// </summary>
public enum ActionType
{
	NONE = 0,
	MOVE = 1,
	RANGE_ATTACK = 2,
	MELEE_ATTACK = 3,
}

public enum TurnStatus
{
	User = 0,
	Enemy = 1,
}

public enum UnitType
{
	None = 0,
	Friend = 1,
	Enemy = 2,
}
