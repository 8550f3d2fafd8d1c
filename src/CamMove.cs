/*
 * Moves the camera's object over the world with the WASD keys and changes the camera's field of
 * view with the scroll wheel, scaling each step by frame time.
 */
using UnityEngine;

public class CamMove : MonoBehaviour 
{
  private Camera mCamera;

  public float Zspeed = 4.0f;

  public float Xspeed = 4.0f;

  public float ZoomSpeed = 50.0f;

  // Use this for initialization
  void Start () 
  {
    // Caches the Camera on this object for the zoom code in Update.
    mCamera = GetComponent<Camera>();
  }
	
	// Update is called once per frame
	void Update () 
  {
    // The else-if means W wins over S when both are held; A wins over D the same way.
    if(Input.GetKey(KeyCode.W))
    {
      transform.Translate(Vector3.forward * Time.deltaTime * Zspeed, Space.World);
    }
    else if(Input.GetKey(KeyCode.S))
    {
      transform.Translate(-Vector3.forward * Time.deltaTime * Zspeed, Space.World);
    }

    if(Input.GetKey(KeyCode.A))
    {
      // Space.World moves along world axes whatever the camera's rotation.
      transform.Translate(Vector3.left * Time.deltaTime * Xspeed, Space.World);
    }
    else if(Input.GetKey(KeyCode.D))
    {
      transform.Translate(-Vector3.left * Time.deltaTime * Xspeed, Space.World);
    }

    if(Input.GetAxis("Mouse ScrollWheel") > 0)
    {
      // At 60 fps, deltaTime is about 0.0167, so 50 * 0.0167 changes the view by about 0.83
      // degrees per frame.
      mCamera.fieldOfView += (Time.deltaTime * ZoomSpeed);
    }
    if(Input.GetAxis("Mouse ScrollWheel") < 0)
    {
      mCamera.fieldOfView -= (Time.deltaTime * ZoomSpeed);
    }
  }
}
