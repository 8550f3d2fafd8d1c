/// <summary>
/// Holds a type's numeric id and its name, with no behaviour.
/// </summary>
public class SanctuaryPetTypeInfo
{
	public int _TypeID;
	public string _Name;
}
