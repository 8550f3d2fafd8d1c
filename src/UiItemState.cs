/// <summary>
/// Four UI item states; NORMAL is zero, so it is the default.
/// </summary>
public enum UiItemState
{
    NORMAL,
    HIGHLIGHT,
    DISABLED,
    CLICKED
}
