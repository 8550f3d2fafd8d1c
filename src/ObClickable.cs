using UnityEngine;

/// <summary>
/// Makes its object clickable: a left click on its collider sends OnActivate to the object.
/// </summary>
public class ObClickable : KAMonoBase
{
	public string _RollOverCursorName = "Grab";

	void Update()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform == transform)
		{
			SendMessage("OnActivate", SendMessageOptions.DontRequireReceiver);
		}
	}
}
