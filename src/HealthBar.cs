/*
 * Shows health by scaling a bar transform along x from its full-health width.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    private float initialSize;
    public Transform _HPBar;


	// Use this for initialization
	void Start ()
    {
        initialSize = _HPBar.localScale.x;
	}
	
	// Update is called once per frame
	void Update ()
    {    
    }

    public void SetHP(float hpPercentage)
    {
        _HPBar.localScale = new Vector3(initialSize*hpPercentage, _HPBar.localScale.y, _HPBar.localScale.z);
        // Sets local x to half the size change: hp 0.5 from width 2 gives scale 1 and x -0.5.
        _HPBar.localPosition = new Vector3((_HPBar.localScale.x - initialSize) / 2, _HPBar.localPosition.y, _HPBar.localPosition.z);
    }
}
