/*
 * Marks an obstacle whose height is copied onto the tiles it covers.
 */
using UnityEngine;

public class ObstacleInfo : MonoBehaviour
{
    public float _Height;
}
