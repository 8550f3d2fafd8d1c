/*
 * Serializable pairing of a Transform with an integer spawn count.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectData
{
  public Transform _Object;

  public int _SpawnCount;
}
