/*
 * Represents one keyframe on a cutscene actor's timeline. It holds a time, an action, and
 * animation, transform, light and sound data, and can deep-copy itself. Execute applies the
 * keyframe to an actor. Sound is handled first. If the actor has no game object, it stops there.
 * Otherwise it applies transform, activation, animation, camera assignment and lighting in that
 * order.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CsCutSceneTime
{
  public float _Time;
  public CsCutSceneAction _Action;
  public CsCutSceneAnimation _Animation;
  public CsCutSceneTransform _Transform;
  public CsCutSceneLight _LightSettings;
  public AudioClip _Sound;
  public SnSettings _SoundSettings;
    
  public CsCutSceneTime()
  {
  }

  public CsCutSceneTime(CsCutSceneTime src)
  {
    // Delegates to CopyTo, so src and its nested animation, transform, light and sound settings
    // must all be non-null.
    src.CopyTo(this);
  }

  /// <summary>
  /// Nested settings go into fresh objects, so later edits to dst's settings leave this keyframe
  /// unchanged. The clip is reference-assigned and shared.
  /// </summary>
  public void CopyTo(CsCutSceneTime dst)
  {
    dst._Time = _Time;
    dst._Action = _Action;
    dst._Animation = new CsCutSceneAnimation();
    _Animation.CopyTo(dst._Animation);
    dst._Transform = new CsCutSceneTransform();
    _Transform.CopyTo(dst._Transform);
    dst._LightSettings = new CsCutSceneLight();
    _LightSettings.CopyTo(dst._LightSettings);
    dst._Sound = _Sound;
    dst._SoundSettings = new SnSettings();
    dst._SoundSettings._Channel = _SoundSettings._Channel;
    dst._SoundSettings._Pool = _SoundSettings._Pool;
    dst._SoundSettings._Priority = _SoundSettings._Priority;
    dst._SoundSettings._Volume = _SoundSettings._Volume;
    dst._SoundSettings._Pitch = _SoundSettings._Pitch;
    dst._SoundSettings._MinVolume = _SoundSettings._MinVolume;
    dst._SoundSettings._MaxVolume = _SoundSettings._MaxVolume;
    dst._SoundSettings._RolloffFactor = _SoundSettings._RolloffFactor;
    dst._SoundSettings._RolloffBegin = _SoundSettings._RolloffBegin;
    dst._SoundSettings._RolloffEnd = _SoundSettings._RolloffEnd;
    dst._SoundSettings._UseRolloffDistance = _SoundSettings._UseRolloffDistance;
    dst._SoundSettings._Loop = _SoundSettings._Loop;
    dst._SoundSettings._ReleaseOnStop = _SoundSettings._ReleaseOnStop;
    dst._SoundSettings._FollowListener = _SoundSettings._FollowListener;
    dst._SoundSettings._EventTarget = _SoundSettings._EventTarget;
  }

  public void Execute(CsCutSceneActor actor, int index)
  {
    // The order in which we do some things is extremely important. Do not try and rearrange them...
    if(_Sound != null)   
    {
      switch(_Action)
      {
        case CsCutSceneAction.ON:
          actor._SndChannel = SnChannel.Play(_Sound, _SoundSettings, true);
          break;
        case CsCutSceneAction.OFF:
          if(actor._SndChannel != null)
          {
            actor._SndChannel.Stop();
            actor._SndChannel = null;
          }
          break;
        case CsCutSceneAction.PAUSE:
          if(actor._SndChannel != null)
            actor._SndChannel.Pause();
          break;
        case CsCutSceneAction.RESUME:
          if(actor._SndChannel != null)
            actor._SndChannel.Play();
          break;
      }      
    }
    
    if(actor._Actor == null)
      return;

    _Transform.Execute(actor, index);
    
    // Only ON and OFF change activation; PAUSE and RESUME leave the object as it is.
    if(_Action == CsCutSceneAction.ON)
      actor._Actor.SetActive(true);
    else
      if(_Action == CsCutSceneAction.OFF)
        actor._Actor.SetActive(false);

    _Animation.Execute(actor, index);

    // If this is a camera, assign te cutscenes camera property...
    if(actor._Actor.GetComponent<Camera>() != null)
    {
      if(actor.mCutScene == null)
        UtDebug.LogWarning("Starting cuscene is null for actor " + actor._Actor.name);
      else
        if(_Action == CsCutSceneAction.ON)
          actor.mCutScene.SetCamera(actor._Actor);
        else
          if(_Action == CsCutSceneAction.OFF)
            actor.mCutScene.SetCamera(null);
    }

    _LightSettings.Execute(actor, index);
  }
}
