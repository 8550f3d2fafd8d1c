/*
 * Contract for an object that receives touch input: finger up, down, tap, flick and drag events
 * carry a finger ID and a screen position, while zoom, rotate and gesture events report a combined
 * result.
 */
using System;
using UnityEngine;

public interface ITouchCallback
{
	/// <summary> Called when the callback is touched. </summary>
    void OnTouch();
    void OnFingerUp(int inFingerID, Vector2 inVecPosition);
    void OnFingerDown(int inFingerId, Vector2 inVecPosition);
    void OnTap(int inFingerID, Vector2 inVecPosition);
    void OnFlick(int inFingerID, Vector2 inVecPosition, Vector2 inDeltaPos, int inDirection, int inMagnitude);
    void OnZoom(bool inZoomIn, float inDist);
    void OnRotate(bool inRight);

	/// <summary>
	/// The drag methods take the position before the finger ID, the reverse of the finger, tap and
	/// flick methods.
	/// </summary>
	void OnDragStart(Vector2 inPosition, int inFingerID);
	void OnDragEnd(Vector2 inPosition, int inFingerID);
    void OnDrag(Vector2 inNewPosition, Vector2 inOldPosition, int inFingerID);

    void OnGesture(String inGesture);
}
