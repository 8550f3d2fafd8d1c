/*
 * Gives covered grid tiles an extra cost added to each step onto them.
 */
using UnityEngine;

public class TerrainInfo : MonoBehaviour
{
    public float   _MovementCost;
}
