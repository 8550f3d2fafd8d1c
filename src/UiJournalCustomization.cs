/// <summary>
/// The journal's customization page.
/// </summary>
public class UiJournalCustomization : KAUI
{
}
