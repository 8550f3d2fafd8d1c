/*
 * Runs the farm water tutorial on top of InteractiveTutManager. Step 0 repeats its setup every
 * LateUpdate while the avatar toolbar is active. Step 1 highlights every well among the farm items
 * and turns the highlight off on the rest, and each step index gets a fixed set of dialog buttons.
 * StartTutorial shows the tutorial only after the plant tutorial is complete.
 */
using UnityEngine;

public class FarmWaterTutorial : InteractiveTutManager {
    public string _PlantTutorialKeyName = "FarmPlantTutorial";

    public override void Start() {
        base.Start();
        _StepStartedEvent += OnStepStarted;
    }

    public override void LateUpdate() {
        base.LateUpdate();

        if (mCurrentTutIndex == 0) {
            if (mTutorialStepHandler != null && AvAvatar.pToolbar.activeSelf) {
                mTutorialStepHandler.SetupTutorialStep();
            }
        }
    }

    /// <summary>
    /// Empty, so the base version's item enabling does not run.
    /// </summary>
    protected override void EnableAllItems() {}

    private void OnStepStarted(int stepIdx, string stepName) {
        switch (stepIdx) {
        case 1:
            HighlightWell();
            break;
        }
    }

    private void StartTutorial() {
        if (ProductData.TutorialComplete(_PlantTutorialKeyName)) {
            ShowTutorial();
        }
    }

    /// <summary>
    /// The incoming button flags are ignored except close; only step 3 shows Done, and other
    /// indices set nothing.
    /// </summary>
    public override void SetTutDBButtonStates(bool inBtnNext, bool inBtnBack, bool inBtnYes, bool inBtnNo, bool inBtnDone, bool inBtnClose) {
        switch (mCurrentTutIndex) {
        case 0:
            base.SetTutDBButtonStates(true, false, false, false, false, inBtnClose);
            break;
        case 1:
            base.SetTutDBButtonStates(false, false, false, false, false, inBtnClose);
            break;
        case 2:
            base.SetTutDBButtonStates(false, false, false, false, false, inBtnClose);
            break;
        case 3:
            base.SetTutDBButtonStates(false, false, false, false, true, inBtnClose);                        
            break;
        }
    }

    private void HighlightWell() {
        GameObject obj = GameObject.Find("PfFarmManager") ;
        if (obj != null) {
            FarmManager manager = obj.GetComponent<FarmManager>();

            foreach (FarmItem item in manager.pFarmItems) {
                if (item is WellFarmItem) {
                    item.HighlightObject(true);
                } else {
                    item.HighlightObject(false);
                }
            }
        }
    }
}
