/// <summary>
/// The swim prompt, offering to swim in its zone.
/// </summary>
public class UWSwimmingCSM : KAUI
{
	UWSwimmingZone mSwimZone;

	public UWSwimmingZone pSwimZone
	{
		get { return mSwimZone; }
		set { mSwimZone = value; }
	}

	public void Show(bool inShow)
	{
		SetVisibility(inShow);
	}
}
