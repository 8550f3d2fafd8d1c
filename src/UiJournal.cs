using UnityEngine;

/// <summary>
/// The journal: BtnTalentTree makes a new talent tree page, which is removed when it closes, and
/// its CloseBtn closes the journal.
/// </summary>
public class UiJournal : KAUI
{
	public string _TalentTreePrefab = "PfUiTalentTree";

	UiTalentTree mTalentTree;

	public override void OnClick(KAWidget inWidget)
	{
		base.OnClick(inWidget);

		if (inWidget.name == "BtnTalentTree")
		{
			// An open page stays, and one left hidden by the pet message is replaced.
			if (mTalentTree != null && mTalentTree.GetVisibility())
				return;
			if (mTalentTree != null)
				Destroy(mTalentTree.gameObject);
			mTalentTree = ((GameObject)Instantiate(RsResourceManager.LoadAssetFromResources(_TalentTreePrefab))).GetComponent<UiTalentTree>();
			mTalentTree._JournalUI = this;
			mTalentTree.SetVisibility(true);
		}
		else if (inWidget.name == "CloseBtn")
			SetVisibility(false);
	}

	public void CloseTalentTree()
	{
		mTalentTree.SetVisibility(false);
		Destroy(mTalentTree.gameObject);
	}
}
