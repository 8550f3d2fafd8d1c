/*
 * Animates an attack line: ShowAttack puts both points at the attacker, then each frame moves the
 * far point toward the target and destroys the object once it is within a frame's time of it.
 */
using UnityEngine;

public class ShowAttackDirection : MonoBehaviour
{
    private LineRenderer lineRenderer;
    Vector3 mFromPos;
    Vector3 mToPos;

    // Use this for initialization
    void Awake ()
    {
        lineRenderer = this.transform.GetComponent<LineRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Moves a fixed share of the remaining gap each frame, so the line slows as it nears the
        // target.
        mFromPos = Vector3.Lerp(mFromPos, mToPos, Time.deltaTime*8);
        lineRenderer.SetPosition(1, mFromPos);
        if(Vector3.Distance(mFromPos, mToPos) <= Time.deltaTime)
        {
            DestroyMe();
        }
	}

    private void DestroyMe()
    {
        Destroy(this.gameObject);
    }

    public void ShowAttack(Vector3 from, Vector3 to, Color color)
    {
        from.y = 2;
        to.y = 2;
        mFromPos = from;
        mToPos = to;
        lineRenderer.material.color = color;
        lineRenderer.SetPosition(0, from);
        lineRenderer.SetPosition(1, from);
    }
}
