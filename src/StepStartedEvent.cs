/// <summary>
/// Signature for handlers given a step's index and its name.
/// </summary>
public delegate void StepStartedEvent(int inStepIndex, string inStepName);
