/// <summary>
/// A page of the journal.
/// </summary>
public interface IJournal
{
	void ActivateUI(int uiIndex, bool addToList = true);
	void Clear();
	void ProcessClose();
	bool IsBusy();
	void Exit();
}
