/// <summary>
/// The client of the multiplayer server that shows the player's pet to other players. This build
/// has no multiplayer server, so there is no instance.
/// </summary>
public class MainStreetMMOClient
{
	static MainStreetMMOClient mInstance = null;
	RaisedPetData mRaisedPet;

	public static MainStreetMMOClient pInstance
	{
		get { return mInstance; }
	}

	public void SetRaisedPet(RaisedPetData inPetData)
	{
		mRaisedPet = inPetData;
	}
}
