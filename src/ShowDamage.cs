/*
 * Floats a damage number upward for about a second, then destroys it.
 */
using UnityEngine;

public class ShowDamage : MonoBehaviour
{
    TextMesh textMesh;
    float mTime;

	// Use this for initialization
	void Awake ()
    {
        textMesh = transform.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // mTime starts at 0, so nothing happens until ShowDamageEffect sets it to 1; the object is
        // destroyed only once mTime drops below 0.
        if (mTime > 0)
        {
            mTime -= Time.deltaTime;
            transform.Translate(10 * Vector3.up * Time.deltaTime);
        }
        else if (mTime < 0)
        {
            Destroy(this.gameObject);
        }
	}

    public void ShowDamageEffect(float damage)
    {
        textMesh.text = "-" + damage.ToString();
        mTime = 1;

    }
}
