/// <summary>
/// A pet's growth stage, cast to and from the server's integer stage.
/// </summary>
public enum RaisedPetStage
{
	BABY,
	CHILD,
	TEEN,
	ADULT,
}
