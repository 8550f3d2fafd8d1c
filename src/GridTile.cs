/*
 * Per-tile record of grid placement, occupancy and path-search costs, read and changed by the game
 * manager.
 */
using UnityEngine;

public class GridTile  {
	/// <summary>
	/// Path cost left by the last search; the final tile's G gives a path's total cost.
	/// </summary>
	public float 	G;
	public float 	H;
	public float 	F;
	public GridTile _Parent;

	public Rect		_GridTileRect;
	public int 		_GridTileIndex;
	public bool 	_IsFree;
	public float	_MovementCost;
	public float    _ObstacleHeight;

	public GameObject _RefTileObject;
}
