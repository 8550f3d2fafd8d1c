/// <summary>
/// A skill of a pet by name, with its level (below 0: not owned).
/// </summary>
public class RaisedPetSkill
{
	public string Key;
	public float Value;
}
