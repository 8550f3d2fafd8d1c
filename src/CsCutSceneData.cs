/*
 * Serializable cut-scene keys for one actor: an animation to play, light color and intensity, and
 * transform position, rotation and scale. CopyTo duplicates a key's fields into another object,
 * and Execute applies the key to a CsCutSceneActor for a given key index. For light and transform
 * keys with _Snap set, values land on the object at once and the actor's current and next index
 * fields go to -1; otherwise the key index is stored and the next index set to -2, leaving any
 * gradual change to code that reads those fields. CsCutSceneEvent pairs an event type with an
 * actor name.
 */
using UnityEngine;

[System.Serializable]
public class CsCutSceneAnimation
{
	public AnimationClip _Clip;
	public WrapMode _WrapMode;
	public string _Name = string.Empty;
	public float _Speed = 1.0f;

	public void CopyTo(CsCutSceneAnimation dst)
	{
		dst._Clip = _Clip;
		dst._Name = _Name;
		dst._WrapMode = _WrapMode;
		dst._Speed = _Speed;
	}

	/// <summary>
	/// Avatar actors play _Name through AvAvatar and ignore the clip. Other actors need an
	/// Animation component: with no clip, the named state is crossfaded over 0.5 s if it exists and
	/// logged as missing otherwise, and an empty name does nothing; with a clip, it is assigned and
	/// crossfaded by its own name. A _Speed of 0 or less leaves the state's speed as it was.
	/// </summary>
	public void Execute(CsCutSceneActor actor, int idx)
	{
		if (actor.mIsAvatar)
		{
			AvAvatar.PlayAnim(_Name);
			return;
		}

		Animation anim = actor._Actor.GetComponent<Animation>();

		if (anim == null)
			return;

		if (anim != null)
		{
			if (_Clip == null)
			{
				if (_Name.Length > 0)
				{
					anim.wrapMode = _WrapMode;
					if (anim[_Name] == null)
					{
						UtDebug.LogError("Animation [" + _Name + "] not found on object " + actor._Actor.name);
					}
					else
					{
						if (_Speed > 0f)
							anim[_Name].speed = _Speed;
						anim.CrossFade(_Name, 0.5f);
					}
				}
			}
			else
			{
				anim.wrapMode = _WrapMode;
				anim.clip = _Clip;
				if (_Speed > 0f)
					anim[_Clip.name].speed = _Speed;
				anim.CrossFade(_Clip.name, 0.5f);
			}
		}
	}
}

[System.Serializable]
public class CsCutSceneLight
{
	public bool _Snap = false;
	public bool _UseColor = false;
	public bool _UseIntensity = false;
	public Color _Color = Color.white;
	public float _Intensity = 1.0f;

	public void CopyTo(CsCutSceneLight dst)
	{
		dst._Snap = _Snap;
		dst._UseColor = _UseColor;
		dst._Color = _Color;
		dst._UseIntensity = _UseIntensity;
		dst._Intensity = _Intensity;
	}

	/// <summary>
	/// Needs a Light component. Only channels whose flag is set change; a non-snap key leaves the
	/// light as it is for now.
	/// </summary>
	public void Execute(CsCutSceneActor actor, int idx)
	{
		Light light = actor._Actor.GetComponent<Light>();
		
		if (light == null)
			return;

		UtDebug.Log("light executed index = " + idx);
		if (_UseColor)
		{
			if (_Snap)
			{
				actor.mLightColIdx = -1;
				light.color = _Color;
				actor.mNextLightColIdx = -1;
			}
			else
			{
				actor.mLightColIdx = idx;
				actor.mNextLightColIdx = -2;
			}
		}

		if (_UseIntensity)
		{
			if (_Snap)
			{
				light.intensity = _Intensity;
				actor.mLightIntIdx = -1;
				actor.mNextLightIntIdx = -1;
			}
			else
			{
				actor.mLightIntIdx = idx;
				actor.mNextLightIntIdx = -2;
			}
		}
	}
}

[System.Serializable]
public class CsCutSceneTransform
{
	public bool _Snap = false;
	public bool _UsePosition = false;
	public bool _UseRotation = false;
	public bool _UseScale = false;
	public Vector3 _Position = Vector3.zero;
	public Vector3 _Rotation = Vector3.zero;
	public Vector3 _Scale = Vector3.one;
	
	public void CopyTo(CsCutSceneTransform dst)
	{
		dst._Snap = _Snap;
		dst._UsePosition = _UsePosition;
		dst._Position = _Position;
		dst._UseRotation = _UseRotation;
		dst._Rotation = _Rotation;
		dst._UseScale = _UseScale;
		dst._Scale = _Scale;
	}
	
	public void Execute(CsCutSceneActor actor, int idx)
	{
		if (_UsePosition)
		{
			if (_Snap)
			{
				actor.mPosTransformIdx = -1;
				actor.mNextPosTransformIdx = -1;
				actor._Actor.transform.position = _Position;
			}
			else
			{
				actor.mPosTransformIdx = idx;
				actor.mNextPosTransformIdx = -2;
			}
		}
		
		if (_UseRotation)
		{
			if (_Snap)
			{
				actor.mRotTransformIdx = -1;
				actor.mNextRotTransformIdx = -1;
				// _Rotation holds Euler angles in degrees; position is set in world space and
				// scale locally.
				Quaternion orientation = Quaternion.identity;
				orientation.eulerAngles = _Rotation;
				actor._Actor.transform.rotation = orientation;
			}
			else
			{
				actor.mRotTransformIdx = idx;
				actor.mNextRotTransformIdx = -2;
			}
		}

		if (_UseScale)
		{
			if (_Snap)
			{
				actor.mSclTransformIdx = -1;
				actor.mNextSclTransformIdx = -1;
				actor._Actor.transform.localScale = _Scale;
			}
			else
			{
				actor.mSclTransformIdx = idx;
				actor.mNextSclTransformIdx = -2;
			}
		}
	}
}

public enum CsCutSceneEventType
{
	FINISHED, // when the actor finished the entire cut scene cycle at the end of the last state cycle
}

public class CsCutSceneEvent
{
	public CsCutSceneEventType _Type;
	public string _ActorName;

	public CsCutSceneEvent()
	{}

	public CsCutSceneEvent(CsCutSceneEventType t, string s)
	{ _Type = t; _ActorName = s; }
}
