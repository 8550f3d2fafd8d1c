/// <summary>
/// Sets up one step of a tutorial in its dialog, which stands beside the avatar's toolbar: nothing
/// shows before the toolbar does.
/// </summary>
public class TutorialStepHandler
{
	InteractiveTutManager mManager;
	TutorialStep mStep;

	public TutorialStepHandler(InteractiveTutManager inManager, TutorialStep inStep)
	{
		mManager = inManager;
		mStep = inStep;
	}

	public TutorialStep pStep
	{
		get { return mStep; }
	}

	public void SetupTutorialStep()
	{
		if (AvAvatar.pToolbar != null && AvAvatar.pToolbar.activeSelf)
			mManager.ShowStep(mStep);
	}
}
