/*
 * A farm well whose water level rises over time and can be refilled for gems. Fill rate and
 * capacity come from the replenishable rate on the item's single state detail, chosen by the
 * player's farm rank when the criteria ask for it, and are re-read on every property access. Start
 * seeds a timer with the seconds since the item was last changed in inventory, and
 * ProcessCurrentStage runs FillWater each update to turn elapsed time into water units. The Refill
 * action sends a speed-up request and takes the new level from the server's reply, while
 * ProcessSensitiveData trims the context menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WellFarmItem : FarmItem
{
    float mWellMaxCapacity = 1.0f;     
    public DateTime mLastSaveDate;
    public float pWellWaterLevel { 
        get {
            return mWellWaterLevel;
        }
        set {
            mWellWaterLevel = value;
        }
    }

    /// <summary>
    /// Capacity is 0 when no rate is found, which makes any level of 0 or more count as full.
    /// </summary>
    public bool pIsFull {
        get {
            return pWellWaterLevel >= pWellMaxCapacity;
        }
    }
    
    /// <summary>
    /// The getter recomputes the rate on each read, so a value given to the setter lasts only until
    /// the next read.
    /// </summary>
    public float pWellFillRate { 
        get {  
            mWellFillRate = (float)GetFillRate(); 
            return mWellFillRate; 
        } set {
            mWellFillRate = value;
        }
    }
    
    public float pWellMaxCapacity {
        get {
            mWellMaxCapacity = GetMaxQuantity();
            return mWellMaxCapacity;
        }            
    }
    
    private double mWaterTimer;
    private float mWellWaterLevel;
    private float mWellFillRate;

    public GameObject _OnRefillFx;
    public Vector3 _FxOffset;

    protected override void Start()
    {
        base.Start();
        if (MyRoomsIntMain.pInstance != null)
        {
            UserItemPositionListData userPositionList = UserItemPositionList.GetInstance(MyRoomsIntMain.pInstance.pCurrentRoomID);
            if (userPositionList != null)
            {
                UserItemPosition userPosition = userPositionList.GetUserItemPositionData(gameObject);
                if (userPosition != null)
                {
                    // Elapsed seconds since the last inventory change. FillWater adds at most one
                    // unit per call, so 90 s at a rate of 30 yields three units over three
                    // updates.
                    TimeSpan diff = ServerTime.pCurrentTime - userPosition.InvLastModifiedDate;
                    mWaterTimer = diff.TotalSeconds;
                }
            }
        }
    }
    
    /// <summary>
    /// Returns null unless rank data is ready and there is exactly one state detail with
    /// replenishable criteria. With ApplyRank it takes the first rate whose Rank equals the
    /// player's farm rank ID, or null if none matches; otherwise it takes the first listed rate.
    /// </summary>
    protected virtual ReplenishableRate GetReplenishableRate() 
    {
        if (!UserRankData.pIsReady) {
            return null;
        }

        UserRank rank = UserRankData.GetUserRankByType((int)RankingType.FARM);
        if (_StateDetails != null && _StateDetails.Count == 1 && _StateDetails[0]._CriteriaReplenishable != null) {
            
            if (_StateDetails[0]._CriteriaReplenishable.ApplyRank) {
                return _StateDetails[0]._CriteriaReplenishable.ReplenishableRates.Find(rr => rr.Rank.HasValue && rr.Rank.Value == rank.RankID);
            } else {
                if (_StateDetails[0]._CriteriaReplenishable.ReplenishableRates != null && _StateDetails[0]._CriteriaReplenishable.ReplenishableRates.Count > 0) {
                    return _StateDetails[0]._CriteriaReplenishable.ReplenishableRates[0];
                } 
            }
        }
        return null;        
    }
    
    private double GetFillRate()
    {
        ReplenishableRate replenishableRate = GetReplenishableRate();
        
        if (replenishableRate != null) {
            return replenishableRate.Rate;
        }
        
        return 0;
    }
    
    private int GetMaxQuantity()
    {
        ReplenishableRate replenishableRate = GetReplenishableRate();
        
        if (replenishableRate != null) {
            return replenishableRate.MaxUses;
        }
        
        return 0;
    }

    /// <summary>
    /// Prefers the Uses stored on the item's saved position, then the rate's default Uses, then 0.
    /// A MyRoomsIntMain instance must exist.
    /// </summary>
    private int GetCurrentQuantity()
    {
        UserItemPositionListData userItemPositions = UserItemPositionList.GetInstance(MyRoomsIntMain.pInstance.pCurrentRoomID);
        UserItemPosition userItemPosition = userItemPositions.GetUserItemPositionData(gameObject);
        if (userItemPosition != null) {
            if (userItemPosition.Uses.HasValue) {
                return userItemPosition.Uses.Value;
            }
        }
        
        ReplenishableRate replenishableRate = GetReplenishableRate();
        
        if (replenishableRate != null) {
            return replenishableRate.Uses;
        }
        
        return 0;
    }

    /// <summary>
    /// Values load only once the rule set is ready and state details exist; the first stage is
    /// selected either way.
    /// </summary>
    public override void Initialize()
    {
        if (pIsRuleSetInitialized) {
            if (_StateDetails != null && _StateDetails.Count > 0) {
                pWellFillRate = (float)GetFillRate();
                mWellMaxCapacity = GetMaxQuantity();
                pWellWaterLevel = GetCurrentQuantity();
            }
        }

        if (_Stages != null && _Stages.Length > 0) {
            pCurrentStage = _Stages[0];
        }
    }
    
    public override void SetState(UserItemState state)
    {
        base.SetState(state);
        pWellWaterLevel = GetCurrentQuantity();
    }

    public void AddCheatWater(float inWater)
    {
        pWellWaterLevel = Math.Min(mWellWaterLevel+inWater, pWellMaxCapacity);
    }

    /// <summary>
    /// The rate acts as seconds per unit against mWaterTimer, and subtracting it keeps the overflow
    /// for the next unit. The closing clamp pulls any level above capacity back down.
    /// </summary>
    private void FillWater()
    {
        if (!pIsFull && pFarmManager != null) {
            mWaterTimer += Time.deltaTime;
            
            if (UserRankData.pIsReady && mWaterTimer >= pWellFillRate) {
                pWellWaterLevel++;
                mWaterTimer -= pWellFillRate;
                if (pUI) {
                    Refresh();
                }
            }
        }

        if (UserRankData.pIsReady && pWellWaterLevel >= pWellMaxCapacity) {
            pWellWaterLevel = pWellMaxCapacity;
        }
    }

    public override void UpdateContextIcon()
    {
        if (pIsBuildMode) {
            if (pClickable != null) {
                pClickable._RollOverCursorName = "Activate";
            }
        }
    }

    public override void ProcessCurrentStage()
    {
        base.ProcessCurrentStage();
        FillWater();

        if (pShowStatus) {
            ContextData contextData = GetContextData("Status");
            if (contextData != null) {
                contextData._DisplayName._Text = GetStatusText();
            }
        
            UpdateWellTimer();
        }
    }    

    protected virtual void UpdateWellTimer()
    {
        if (pUI != null) {
            KAWidget progressBar = pUI.FindItem("Status");

            if (progressBar != null) {
                // Shows progress toward the next unit, e.g. 15 s into a 30 s rate gives 0.5.
                progressBar.SetProgressLevel((float)mWaterTimer / pWellFillRate);
            }
        }
    }

    /// <summary>
    /// Turns the status display on once the current stage has a user item state.
    /// </summary>
    protected override void OnActivate()
    {
        base.OnActivate();
        
        if (!pShowStatus) {
            if (pCurrentStage != null && pCurrentStage._UserItemState != null) {
                pShowStatus = true;
            }
        }
    }

    /// <summary>
    /// Left empty; the status text and bar are updated in ProcessCurrentStage instead.
    /// </summary>
    public override void ProcessShowStatus()
    {
    }

    protected override bool CanProcessUpdateData()
    {
        return true;
    }

    public override string GetStatusText()
    {
        // Level over capacity, e.g. "3/5".
        return mWellWaterLevel + "/" + pWellMaxCapacity;
    }
    
    /// <summary>
    /// Flags the well as waiting and refreshes before the request goes out, and StateEventHandler
    /// clears the flag. The saved position ID is sent only when one exists.
    /// </summary>
    private void AddWater()
    {
        pIsWaitingForWSCall = true;
        Refresh();
        
        SetSpeedUpItemRequest request = new SetSpeedUpItemRequest();
        request.CommonInventoryID = pCurrentStage._UserItemState.CommonInventoryID;
        request.ItemID = pUserItemData.Item.ItemID;
        request.StoreID = 90;

        UserItemPosition userPosition = UserItemPositionList.GetInstance(MyRoomsIntMain.pInstance.pCurrentRoomID).GetUserItemPositionData(gameObject);
        if (userPosition != null && userPosition.UserItemPositionID.HasValue) {
            request.UserItemPositionID = userPosition.UserItemPositionID.Value;
        }
        
        WsWebService.SetSpeedUpItem(request, StateEventHandler, null);
    }
    
    /// <summary>
    /// Both completion and error clear the waiting flag. Only a successful result sets the level to
    /// the returned amount, plays the refill sound and effect and refreshes money.
    /// </summary>
    private void StateEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
    {
        switch (inEvent) {
        case WsServiceEvent.COMPLETE:         
            pIsWaitingForWSCall = false;
            Refresh();

            if (inObject != null) {
                SetSpeedUpItemResult result = (SetSpeedUpItemResult)inObject;
                
                if (result.Success && result.Status == SetSpeedUpItemStatus.Success) {
                    pWellWaterLevel = result.Amount;
                    if (pFarmManager != null) {
                        pFarmManager.PlayActionSFX("Refill", result.Status.ToString());
                    }

                    PlayOneShotFx(_OnRefillFx, transform, false, _FxOffset);
                    Money.UpdateMoneyFromServer();
                }
            }
            break;

        case WsServiceEvent.ERROR:
            pIsWaitingForWSCall = false;
            Refresh();
            break;
        }
    }
    
    protected override void OnContextAction(string inActionName)
    {
        base.OnContextAction(inActionName);
        
        switch (inActionName) {
        case "Refill":
            // Nothing is sent if the speed-up cost in gems cannot be covered.
            if (!CheckGemsAvailable(GetSpeedupCost())) {
                break;
            }
            AddWater();
            break;
        }
    }
    
    /// <summary>
    /// Activates the well, then gives the avatar back its UI and idle state.
    /// </summary>
    protected void OnFirstTimeDBClose()
    {
        OnActivate();

        AvAvatar.SetUIActive(true);
        AvAvatar.pState = AvAvatarState.IDLE;     
    }

    /// <summary>
    /// With only one well, Destroy and Pack Away are removed. Until both the store and plant
    /// tutorials have played, the menu is emptied. After that, a full well loses Refill unless the
    /// water tutorial is the active tutorial. Status is added when status is showing and nothing
    /// else remains.
    /// </summary>
    protected override void ProcessSensitiveData(ref List<string> menuItemNames)
    {           
        List<WellFarmItem> wells = pFarmManager.GetWellFarmItemList();
        if (wells.Count == 1) {
            if (menuItemNames.Contains("Destroy")) {
                menuItemNames.Remove("Destroy");
            }
            if (menuItemNames.Contains("Pack Away")) {
                menuItemNames.Remove("Pack Away");
            }
        }

        FarmManager farmManager = MyRoomsIntMain.pInstance as FarmManager;
        if (!TutorialManager.HasTutorialPlayed("FarmStoreTutorial") ||
            !TutorialManager.HasTutorialPlayed("FarmPlantTutorial")) {
                menuItemNames.Clear();
            } else {
                if (pIsFull && menuItemNames.Contains("Refill")) {
                    menuItemNames.Remove("Refill");
                    if (InteractiveTutManager._CurrentActiveTutorialObject != null && InteractiveTutManager._CurrentActiveTutorialObject == farmManager._WaterTutorial) {
                        menuItemNames.Add("Refill");
                    }
                }
            }

        if (pShowStatus && menuItemNames.Count == 0) {
            menuItemNames.Add("Status");
        }
    }
}
