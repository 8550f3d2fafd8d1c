/// <summary>
/// NA is -1, so BITMAP is 0 and PASSWORDBOX is 9.
/// </summary>
public enum UiItemType
{
    NA = -1,
    BITMAP,
    BUTTON,
    TOGGLE,
    TEXT,
    EDITBOX,
    ANIM2D,
    MOVIE,
    ITEM3D,
    SLIDERBAR,
	PASSWORDBOX
}
