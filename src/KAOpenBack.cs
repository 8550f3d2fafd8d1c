using OpenBackUnity;
using UnityEngine;

public class KAOpenBack : MonoBehaviour
{
	public string _AndroidSandbox;

	public string _AndroidLive;

	public string _IOSSandbox;

	public string _IOSLive;

    /// <summary>
    /// Unity calls Start once before the first frame, and it passes the Android live code to the
    /// shared OpenBack instance.
    /// </summary>
    private void Start()
    {
        OpenBack sharedInstance = OpenBack.SharedInstance;
		string text = _AndroidLive;

        // A null or empty code skips the call and leaves the shared instance's app code as it was.
        if (!string.IsNullOrEmpty(text))
        {
            sharedInstance.changeAppCode(text);
        }
    }
}
