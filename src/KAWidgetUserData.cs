/// <summary>
/// The base of the data a screen keeps on a widget.
/// </summary>
public class KAWidgetUserData
{
}
