using UnityEngine;

/// <summary>
/// A tutorial of steps shown in the tutorial dialog. A step moves on with the dialog's Next button, or
/// when the game reports the event it waits for; Done finishes the tutorial and records it.
/// </summary>
public class InteractiveTutManager : KAMonoBase
{
	public static GameObject _CurrentActiveTutorialObject = null;

	public string _TutorialKeyName;
	public TutorialStep[] _TutSteps;
	public event StepStartedEvent _StepStartedEvent;

	protected int mCurrentTutIndex = -1;
	protected TutorialStepHandler mTutorialStepHandler;
	KAUI mTutDB;

	public virtual void Start()
	{
		GameObject tutDB = (GameObject)Instantiate(RsResourceManager.LoadAssetFromResources("PfUiTutorialDB"));
		KAUIMenu menu = tutDB.GetComponent<KAUIMenu>();
		menu._MessageObject = gameObject;
		menu._ClickMessage = "OnTutDBClick";
		mTutDB = menu;
	}

	public virtual void LateUpdate()
	{
	}

	public void ShowTutorial()
	{
		if (TutorialManager.HasTutorialPlayed(_TutorialKeyName) || _TutSteps == null || _TutSteps.Length == 0)
			return;

		_CurrentActiveTutorialObject = gameObject;
		StartStep(0);
	}

	void StartStep(int inStepIndex)
	{
		mCurrentTutIndex = inStepIndex;
		mTutorialStepHandler = new TutorialStepHandler(this, _TutSteps[inStepIndex]);
		if (_StepStartedEvent != null)
			_StepStartedEvent(inStepIndex, _TutSteps[inStepIndex]._Name);
		mTutorialStepHandler.SetupTutorialStep();
	}

	/// <summary>
	/// Shows the step's text, with Next on a step that waits for nothing and Done on the last.
	/// </summary>
	public void ShowStep(TutorialStep inStep)
	{
		bool last = mCurrentTutIndex == _TutSteps.Length - 1;
		mTutDB.FindItem("TxtTutorial").SetText(inStep._Text);
		mTutDB.SetVisibility(true);
		SetTutDBButtonStates(!last && string.IsNullOrEmpty(inStep._WaitForEvent), false, false, false, last, false);
	}

	public virtual void SetTutDBButtonStates(bool inBtnNext, bool inBtnBack, bool inBtnYes, bool inBtnNo, bool inBtnDone, bool inBtnClose)
	{
		mTutDB.FindItem("BtnNext").SetVisibility(inBtnNext);
		mTutDB.FindItem("BtnBack").SetVisibility(inBtnBack);
		mTutDB.FindItem("BtnYes").SetVisibility(inBtnYes);
		mTutDB.FindItem("BtnNo").SetVisibility(inBtnNo);
		mTutDB.FindItem("BtnDone").SetVisibility(inBtnDone);
		mTutDB.FindItem("BtnClose").SetVisibility(inBtnClose);
	}

	/// <summary>
	/// The game reports an event; the step waiting for it moves on.
	/// </summary>
	public void OnTutorialEvent(string inEvent)
	{
		if (mTutorialStepHandler != null && mTutorialStepHandler.pStep._WaitForEvent == inEvent)
			NextStep();
	}

	void OnTutDBClick(string inButtonName)
	{
		switch (inButtonName)
		{
			case "BtnNext":
			case "BtnYes":
				NextStep();
				break;
			case "BtnBack":
				if (mCurrentTutIndex > 0)
					StartStep(mCurrentTutIndex - 1);
				break;
			case "BtnDone":
			case "BtnNo":
			case "BtnClose":
				Finish();
				break;
		}
	}

	void NextStep()
	{
		if (mCurrentTutIndex + 1 < _TutSteps.Length)
			StartStep(mCurrentTutIndex + 1);
		else
			Finish();
	}

	void Finish()
	{
		mTutorialStepHandler = null;
		mTutDB.SetVisibility(false);
		EnableAllItems();
		ProductData.AddTutorial(_TutorialKeyName);
		_CurrentActiveTutorialObject = null;
	}

	/// <summary>
	/// Lets the player click every farm item again.
	/// </summary>
	protected virtual void EnableAllItems()
	{
		FarmManager farm = MyRoomsIntMain.pInstance as FarmManager;
		if (farm == null)
			return;

		foreach (FarmItem item in farm.pFarmItems)
		{
			if (item.pClickable != null)
				item.pClickable.enabled = true;
		}
	}
}
