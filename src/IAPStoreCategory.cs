/// <summary>
/// Store categories; KAUIIAPStore uses the category's name as title and purchase ID.
/// </summary>
public enum IAPStoreCategory
{
	GEMS,
	MEMBERSHIP,
}
