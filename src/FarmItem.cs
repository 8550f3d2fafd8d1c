using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item on the farm. It runs its current stage each frame; a click on it opens its menu of context
/// actions, and the chosen action reaches OnContextAction.
/// </summary>
public class FarmItem : KAMonoBase
{
	public int _ItemID;
	public int _UserItemPositionID;
	public List<ItemStateDetail> _StateDetails;
	public FarmItemStage[] _Stages;
	public string[] _MenuItems;
	public ContextData[] _ContextData;
	public Color _HighlightColor = Color.yellow;

	FarmItemStage mCurrentStage;
	UserItemData mUserItemData;
	KAUIMenu mUI;
	bool mIsRuleSetInitialized;
	bool mShowStatus;
	bool mIsWaitingForWSCall;
	bool mHighlighted;
	bool mOpenMenu;
	Color mColor;

	public FarmItemStage pCurrentStage
	{
		get { return mCurrentStage; }
		set { mCurrentStage = value; }
	}

	public UserItemData pUserItemData
	{
		get { return mUserItemData; }
	}

	public FarmManager pFarmManager
	{
		get { return MyRoomsIntMain.pInstance as FarmManager; }
	}

	public bool pIsRuleSetInitialized
	{
		get { return mIsRuleSetInitialized; }
	}

	public bool pShowStatus
	{
		get { return mShowStatus; }
		set { mShowStatus = value; }
	}

	public bool pIsWaitingForWSCall
	{
		get { return mIsWaitingForWSCall; }
		set { mIsWaitingForWSCall = value; }
	}

	public bool pIsBuildMode
	{
		get { return MyRoomsIntMain.pInstance != null && MyRoomsIntMain.pInstance.pIsBuildMode; }
	}

	public ObClickable pClickable
	{
		get { return GetComponent<ObClickable>(); }
	}

	/// <summary>
	/// The item's menu while it is open.
	/// </summary>
	public KAUI pUI
	{
		get { return mUI; }
	}

	protected virtual void Start()
	{
		mUserItemData = new UserItemData { Item = new ItemData { ItemID = _ItemID }, Quantity = 1 };
		mIsRuleSetInitialized = _StateDetails != null;
		Initialize();
		if (pFarmManager != null)
			pFarmManager.AddFarmItem(this);
	}

	void Update()
	{
		UpdateContextIcon();
		if (CanProcessUpdateData())
			ProcessCurrentStage();
		if (mOpenMenu)
			OpenMenu();
	}

	public virtual void Initialize()
	{
		if (_Stages != null && _Stages.Length > 0)
			pCurrentStage = _Stages[0];
	}

	public virtual void SetState(UserItemState inState)
	{
		if (pCurrentStage != null)
			pCurrentStage._UserItemState = inState;
	}

	public virtual void ProcessCurrentStage()
	{
		if (pShowStatus)
			ProcessShowStatus();
	}

	public virtual void ProcessShowStatus()
	{
		Refresh();
	}

	public virtual string GetStatusText()
	{
		return string.Empty;
	}

	/// <summary>
	/// In build mode the item can be grabbed and moved; otherwise it is activated.
	/// </summary>
	public virtual void UpdateContextIcon()
	{
		if (pClickable != null)
			pClickable._RollOverCursorName = pIsBuildMode ? "Grab" : "Activate";
	}

	protected virtual bool CanProcessUpdateData()
	{
		return !pIsWaitingForWSCall;
	}

	public ContextData GetContextData(string inName)
	{
		if (_ContextData != null)
		{
			foreach (ContextData data in _ContextData)
			{
				if (data._Name == inName)
					return data;
			}
		}
		return null;
	}

	/// <summary>
	/// A click on the item opens its menu on the next frame.
	/// </summary>
	protected virtual void OnActivate()
	{
		mOpenMenu = true;
		TellTutorial("Activate");
	}

	/// <summary>
	/// The menu holds the actions that ProcessSensitiveData leaves.
	/// </summary>
	void OpenMenu()
	{
		mOpenMenu = false;
		CloseMenu();
		List<string> names = new List<string>(_MenuItems ?? new string[0]);
		ProcessSensitiveData(ref names);

		mUI = new GameObject(name + "Menu").AddComponent<KAUIMenu>();
		mUI._MessageObject = gameObject;
		mUI._ClickMessage = "OnContextAction";
		foreach (string actionName in names)
		{
			GameObject widget = new GameObject(actionName);
			widget.transform.parent = mUI.transform;
			widget.AddComponent<KAWidget>();
		}
		Refresh();
	}

	protected virtual void ProcessSensitiveData(ref List<string> menuItemNames)
	{
	}

	/// <summary>
	/// Choosing an action closes the menu.
	/// </summary>
	protected virtual void OnContextAction(string inActionName)
	{
		CloseMenu();
		TellTutorial(inActionName);
	}

	void CloseMenu()
	{
		if (mUI != null)
			Destroy(mUI.gameObject);
		mUI = null;
	}

	void TellTutorial(string inEvent)
	{
		if (InteractiveTutManager._CurrentActiveTutorialObject != null)
			InteractiveTutManager._CurrentActiveTutorialObject.SendMessage("OnTutorialEvent", inEvent, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Shows each menu action by its display name, and a wait while a server call is out.
	/// </summary>
	public void Refresh()
	{
		if (!mUI)
			return;

		foreach (KAWidget widget in mUI.GetComponentsInChildren<KAWidget>(true))
		{
			ContextData data = GetContextData(widget.name);
			widget.SetText(pIsWaitingForWSCall ? "..." : (data != null ? data._DisplayName._Text : widget.name));
		}
	}

	public void PlayOneShotFx(GameObject inFx, Transform inParent, bool inAttach, Vector3 inOffset)
	{
		if (inFx == null)
			return;

		GameObject fx = (GameObject)Instantiate(inFx, inParent.position + inOffset, Quaternion.identity);
		if (inAttach)
			fx.transform.parent = inParent;
	}

	public bool CheckGemsAvailable(int inCost)
	{
		return Money.pCashCurrency >= inCost;
	}

	public int GetSpeedupCost()
	{
		return pCurrentStage != null ? pCurrentStage._SpeedUpCost : 0;
	}

	public void HighlightObject(bool inHighlight)
	{
		Renderer itemRenderer = GetComponent<Renderer>();
		if (itemRenderer == null || inHighlight == mHighlighted)
			return;

		if (inHighlight)
			mColor = itemRenderer.material.color;
		itemRenderer.material.color = inHighlight ? _HighlightColor : mColor;
		mHighlighted = inHighlight;
	}
}
