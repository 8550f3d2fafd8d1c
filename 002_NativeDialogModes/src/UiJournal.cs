using UnityEngine;

/// <summary>
/// The journal: its talent tree page opens with BtnTalentTree, and its CloseBtn closes the journal.
/// </summary>
public class UiJournal : KAUI
{
	public string _TalentTreePrefab = "PfUiTalentTree";

	UiTalentTree mTalentTree;

	protected override void Start()
	{
		base.Start();
		mTalentTree = ((GameObject)Instantiate(RsResourceManager.LoadAssetFromResources(_TalentTreePrefab))).GetComponent<UiTalentTree>();
		mTalentTree._JournalUI = this;
	}

	public override void OnClick(KAWidget inWidget)
	{
		base.OnClick(inWidget);

		if (inWidget.name == "BtnTalentTree")
			mTalentTree.SetVisibility(true);
		else if (inWidget.name == "CloseBtn")
			SetVisibility(false);
	}

	public void CloseTalentTree()
	{
		mTalentTree.SetVisibility(false);
	}
}
