/*
 * Builds a rectangular grid of tiles in the XZ plane from this object's position, then answers
 * placement, area and pathfinding queries on it. Start calls CreateGrid, which fills mAllGridTiles
 * so that the tile at column x and row y has index x * _VerticalTiles + y. Every neighbour, area
 * and lookup method relies on that layout, stepping ±1 to move in z and ±_VerticalTiles to move in
 * x. UpdateTiles marks tiles under obstacle or terrain colliders, and those _IsFree and
 * _MovementCost values steer FindPath, GetAvailablePathTiles and the placement checks. FindPath
 * works on fresh tile copies, while GetAvailablePathTiles writes G onto the shared tiles
 * themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridGenerator : KAMonoBase
{
    #region CONSTANTS
        /// <summary>
        /// Each side of an area is pulled in by this amount before lookup, so bounds lying exactly
        /// on a tile edge do not pull in the tile beyond it.
        /// </summary>
        public const float ErrorOffset = 0.1f;	
    #endregion
    #region EXPOSED VARIABLES
        /// <summary>
        /// Base cost of a straight step to a tile sharing an edge; GetAvailablePathTiles also
        /// divides its budget by it to count layers.
        /// </summary>
        public float        _ForwardCost    = 1.0f;
        /// <summary>
        /// Base cost of a step that IsTilePresentDiagonally reports as diagonal.
        /// </summary>
        public float        _DiagonalCost   = 1.5f;
        public GameObject   _GridTileHighlightObject;
        public bool         _DrawGizmo = true;
        /// <summary>
        /// Tile size in world units, width along x and length along z; CreateGrid reads these once.
        /// </summary>
        public int          _TileLength = 1;
        public int          _TileWidth = 2;
        /// <summary>
        /// _HorizontalTiles columns run along x and _VerticalTiles rows along z, so the index moves
        /// to the next column every _VerticalTiles tiles.
        /// </summary>
        public int          _HorizontalTiles = 10;
        public int          _VerticalTiles = 10;
        public Color        _DefaultTileColor = Color.green;
	#endregion
    #region PRIVATE VARIABLES
        /// <summary>
        /// Working tile sizes used by every lookup; they hold 5 until CreateGrid copies the public
        /// sizes in, and later edits to _TileWidth or _TileLength do not reach them.
        /// </summary>
        private int             mGridTileWidth      = 5;
        private int             mGridTileLength     = 5;
        /// <summary>
        /// Every tile in index order, filled in Start and shared with callers through
        /// pAllGridTiles.
        /// </summary>
        List<GridTile>          mAllGridTiles       = new List<GridTile>();
        protected bool          mIsReady            = false;
        /// <summary>
        /// Parent of the spawned highlight objects; null when none are shown, which also makes
        /// AddHighlightTile do nothing.
        /// </summary>
        private GameObject      mHighLightParent    = null;
    #endregion	
    #region PROPERTIES
        public virtual bool	    pIsReady            { get { return mIsReady; } }
        /// <summary>
        /// Returns the live list, so callers see and can change the same tiles the grid uses.
        /// </summary>
        public List<GridTile>   pAllGridTiles       { get { return mAllGridTiles; } }
    #endregion
    protected virtual void Start()
        {
            CreateGrid();
        }

    protected virtual void Update ()
    {

    }

    /// <summary>
    /// Scans from index 0 and returns the first free tile, or null when none is free.
    /// </summary>
    public GridTile GetFirstFreeTile()
    {
        foreach(GridTile grid in mAllGridTiles)
        {
            if (grid._IsFree)
            {
                return grid;
            }
        }

        return null;
    }

    /// <summary>
    /// Mirror of GetFirstFreeTile that scans from the last index down.
    /// </summary>
    public GridTile GetLastFreeTile()
    {
        for(int cnt=0; cnt < mAllGridTiles.Count;cnt++)
        {
            if (mAllGridTiles[mAllGridTiles.Count - 1- cnt]._IsFree)
            {
                return mAllGridTiles[mAllGridTiles.Count - 1 - cnt];
            }
        }

        return null;
    }

    /// <summary>
    /// Draws each tile as a flat wire box at this object's height, green when free and blue when
    /// taken; the list is empty until CreateGrid runs, so nothing is drawn before then.
    /// </summary>
    private void DrawGridGizmo()
    {
        if (!_DrawGizmo) return;
        
        foreach (GridTile grid in mAllGridTiles)
        {
            if (grid._IsFree)
            {
                Gizmos.color = new Color(0, 255, 0);
            }
            else
            {
                Gizmos.color = new Color(0, 0, 255);
            }
                

            // Rect y holds the world z coordinate, so the box centre maps Rect.center.y back to z.
            Gizmos.DrawWireCube(new Vector3(grid._GridTileRect.center.x, this.transform.position.y, grid._GridTileRect.center.y), 
                new Vector3(mGridTileWidth, 0, mGridTileLength));
        }
    }

    void OnDrawGizmos()
    {
        DrawGridGizmo();
    }

    /// <summary>
    /// Lays tiles out column by column: with _VerticalTiles 10, x 2 and y 3 give index 23 and a
    /// Rect whose corner sits at origin x + 2 * width and origin z + 3 * length. Every tile starts
    /// free.
    /// </summary>
    private void CreateGrid()
    {
        int index = 0;

        mGridTileWidth = _TileWidth;
        mGridTileLength = _TileLength;

        for(int x = 0;x < _HorizontalTiles;x++)
        {
            for (int y = 0; y < _VerticalTiles; y++)
            {
                GridTile tile = new GridTile();
                tile._GridTileRect = new Rect((x * mGridTileWidth) + this.transform.position.x, (y * mGridTileLength)+ this.transform.position.z, mGridTileWidth, mGridTileLength);
                tile._IsFree = true;
                tile._GridTileIndex = index;
                mAllGridTiles.Add(tile);               
                index++;
            }
        }

        // Set only after the list is complete, so pIsReady tells callers that index lookups can
        // now be used.
        mIsReady = true;
    }


    /// <summary>
    /// A-Star Finding Tiles
    /// </summary>
    public List<GridTile> FindPath(GridTile startTile, GridTile goalTile, bool isAttackPath, bool checkIsDestFree)
    {
        // A* from startTile to goalTile: returns the path with both ends included, or null when
        // both share an index or the open list runs dry before the goal is closed. Only startTile
        // and goalTile are written to; every other node is a copy from GetNeighbouringTilesCopy,
        // so the shared tiles keep their own G, F and parent.
        startTile.G = 0;
        startTile._Parent = null;
        goalTile._Parent = null;
        List<GridTile> openlist = new List<GridTile>();
        List<GridTile> closelist = new List<GridTile>();
        openlist.Add(startTile);
        // The loop ends when pathFound is set false once the goal is closed, or when canContinue
        // is set false because nothing is left to expand.
        bool pathFound = true;
        bool canContinue = true;
        if(startTile._GridTileIndex == goalTile._GridTileIndex)
        {           
            return null;
        }
        while (pathFound && canContinue)
        {           
            // Removes and returns the lowest-F open node; null here means the goal cannot be
            // reached under the given flags.
            GridTile currentTile = ExtractBestNodeFromOpenList(openlist);
            if(currentTile == null)
            {
                canContinue = false;
                break;
            }
            closelist.Add(currentTile);

            // Compared by index because the closed node is a copy, not the goalTile object.
            if(currentTile._GridTileIndex == goalTile._GridTileIndex)
            {
                pathFound = false;
            }
            else
            {
                //this is a copy
                List<GridTile> neighboursCopy = GetNeighbouringTilesCopy(currentTile, goalTile, isAttackPath, checkIsDestFree);

                foreach (GridTile g in neighboursCopy)
                {
                    // Indices already closed are skipped; an index already open keeps its earlier
                    // entry and cost, and the new copy is dropped.
                    if(FindInCloseList(g, closelist) != null)
                    {
                       continue;
                    }

                    GridTile existingNode = FindInOpenList(g, openlist);
                    if(existingNode == null)
                    {
                        openlist.Add(g);
                        continue;
                    }
                }
            }
        }

        if (!canContinue)
        {
            return null;
        }

        //get the parent tiles from goal tile
        GridTile reachedTile  = FindInCloseList(goalTile, closelist);
        // Walks _Parent links back from the closed goal copy to startTile, whose _Parent is null,
        // then reverses the list so it runs from start to goal; every entry after the first is a
        // copy, not a tile from mAllGridTiles.
        List<GridTile> retPath = new List<GridTile>();
        while(reachedTile != null)
        {
            retPath.Add(reachedTile);
            reachedTile = reachedTile._Parent;
        }
        retPath.Reverse();
        return retPath;
    }

    /// <summary>
    /// Marks reachable tiles by writing G on the shared tiles and returns those with 0 &lt; G &lt;=
    /// maxMovCost. A budget below one forward step returns null.
    /// </summary>
    public List<GridTile> GetAvailablePathTiles(GridTile startTile, float maxMovCost)
    {
        if(maxMovCost < _ForwardCost)
        {
            return null;
        }

        // Only the start tile's G is reset. Other tiles keep G from earlier calls, and any nonzero
        // G counts as already reached unless a lower cost replaces it.
        startTile.G = 0;
        // Number of straight steps the budget allows, rounded down: a budget of 3.5 with
        // _ForwardCost 1 gives 3 expansion layers.
        int numberOfTilesToMove = (int)(maxMovCost / _ForwardCost);
        List<GridTile> tilesIn = new List<GridTile>();
        List<GridTile> tilesOut = new List<GridTile>();
        tilesIn.Add(startTile);
        // Expands one layer per pass. UpdateNeighboursWithCost writes G onto the shared tiles and
        // returns only the tiles whose G it set or lowered, so the next layer starts from those.
        while (numberOfTilesToMove > 0 && tilesIn.Count > 0)
        {
            List<GridTile> currentLayerNeighbours = new List<GridTile>();

            foreach (GridTile tile in tilesIn)
            {
                List<GridTile> neighboursCopy = UpdateNeighboursWithCost(tile, maxMovCost);
                foreach (GridTile node in neighboursCopy)
                {
                    currentLayerNeighbours.Add(node);
                }
            }

            tilesIn.Clear();
            tilesIn = currentLayerNeighbours;

            numberOfTilesToMove--;
        }

        // First collection pass covers a square of offsets up to n - 1 steps in x and z around the
        // start and keeps any tile whose G lies in (0, maxMovCost]. With n 3 and _VerticalTiles
        // 10, cnt runs -20, -10, 0, 10, 20 and gridCnt runs -2 to 2, giving a 5 by 5 block.
        numberOfTilesToMove = (int)(maxMovCost / _ForwardCost);
        int offsetPos = _VerticalTiles * (numberOfTilesToMove - 1);
        int leftToMove = (numberOfTilesToMove - 1);
        for (int cnt = -offsetPos; cnt <= offsetPos; cnt = cnt + _VerticalTiles)
        {
            for (int gridCnt = -leftToMove; gridCnt <= leftToMove; gridCnt++)
            {
                // Negative z offsets are dropped only when the start sits at y 0, and positive
                // ones only when it sits at y = _VerticalTiles - 1.
                if(gridCnt < 0 && startTile._GridTileIndex % _VerticalTiles == 0)
                {
                    continue;
                }

                if(gridCnt>0 && (startTile._GridTileIndex + 1) % _VerticalTiles == 0)
                {
                    continue;
                }

                int gridIndex = startTile._GridTileIndex + cnt + gridCnt;

                // The index range check drops x offsets past the first or last column, and the
                // start tile itself is never returned.
                if(gridIndex >=0 && gridIndex < mAllGridTiles.Count && gridIndex != startTile._GridTileIndex)
                {
                    if (mAllGridTiles[gridIndex].G > 0 && mAllGridTiles[gridIndex].G <= maxMovCost)
                    {
                        tilesOut.Add(mAllGridTiles[gridIndex]);
                    }
                }                
            }
        }

        // Second pass checks only the eight tiles exactly n steps away in a straight or diagonal
        // line, with cnt and gridCnt each taking -n, 0 and n; these tiles must also be free. With
        // n 3 and _VerticalTiles 10, the offsets are ±3, ±30, ±27 and ±33.
        offsetPos = _VerticalTiles * numberOfTilesToMove;
        leftToMove = numberOfTilesToMove;
        for (int cnt = -offsetPos; cnt <= offsetPos; cnt = cnt + offsetPos)
        {
            for (int gridCnt = -leftToMove; gridCnt <= leftToMove; gridCnt = gridCnt + leftToMove)
            {
                if (gridCnt < 0 && startTile._GridTileIndex % _VerticalTiles == 0)
                {
                    continue;
                }

                if (gridCnt > 0 && (startTile._GridTileIndex + 1) % _VerticalTiles == 0)
                {
                    continue;
                }
                
                int gridIndex = startTile._GridTileIndex + cnt + gridCnt;
                if (gridIndex >= 0 && gridIndex < mAllGridTiles.Count && gridIndex != startTile._GridTileIndex)
                {
                    if (mAllGridTiles[gridIndex]._IsFree == true && mAllGridTiles[gridIndex].G > 0 && mAllGridTiles[gridIndex].G <= maxMovCost)
                    {
                        tilesOut.Add(mAllGridTiles[gridIndex]);
                    }
                }             
            }
        }

        return tilesOut;
    }

    /// <summary>
    /// Linear scan for the lowest F, where the earliest entry wins a tie. The chosen node is
    /// removed from the list, and an empty list gives null.
    /// </summary>
    private GridTile ExtractBestNodeFromOpenList(List<GridTile> openlist)
    {
        float currentcost = float.MaxValue;
        GridTile best = null;
        foreach (GridTile tile in openlist)
        {
            if(tile.F < currentcost)
            {
                currentcost = tile.F;
                best = tile;
            }
        }
        if(best != null)
            openlist.Remove(best);
        return best;
    }

    /// <summary>
    /// Matches by index rather than by reference because the lists hold copies, and returns the
    /// stored entry.
    /// </summary>
    private GridTile FindInCloseList(GridTile n, List<GridTile> closeList)
    {
        foreach (GridTile tile in closeList)
        {
            if(tile._GridTileIndex ==  n._GridTileIndex)
            {
                return tile;
            }
        }

        return null;
    }

    /// <summary>
    /// Same index match as FindInCloseList, run over the open list.
    /// </summary>
    private GridTile FindInOpenList(GridTile n, List<GridTile> openlist)
    {
        foreach (GridTile tile in openlist)
        {
            if (tile._GridTileIndex == n._GridTileIndex)
            {
                return tile;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns every tile in the grid rectangle under the XZ footprint of two corners, in either
    /// order, or null if either pulled-in corner lies off the grid. With tile width 2 at origin 0,
    /// x bounds 2 and 4 become 2.1 and 3.9, both in column 1; without ErrorOffset, 4 would reach
    /// column 2.
    /// </summary>
    public List<GridTile> GetGridTilesFromArea(Vector3 inMin, Vector3 inMax)
    {
        // The height is passed along, but GetGridTilefromPoint reads only x and z.
        float height = inMin.y;
        float MinX = Mathf.Min(inMin.x, inMax.x) + ErrorOffset;
        float MinZ = Mathf.Min(inMin.z, inMax.z) + ErrorOffset;
        GridTile gridMin = GetGridTilefromPoint(new Vector3(MinX, height, MinZ));
        if (gridMin == null)
        {
            return null;
        }

        float MaxX = Mathf.Max(inMin.x, inMax.x) - ErrorOffset;
        float MaxZ = Mathf.Max(inMin.z, inMax.z) - ErrorOffset;
        GridTile gridMax = GetGridTilefromPoint(new Vector3(MaxX, height, MaxZ));
        if (gridMax == null)
        {
            return null;
        }

        Vector2 gridTileIndexMin;
        if (!GetGridTileIndex(gridMin, out gridTileIndexMin))
        {
            return null;
        }

        Vector2 gridTileIndexMax;
        if (!GetGridTileIndex(gridMax, out gridTileIndexMax))
        {
            return null;
        }

        // Min and Max again, because the two corners were looked up separately; the loops below
        // include both ends.
        int iFromX = (int)Mathf.Min(gridTileIndexMin.x, gridTileIndexMax.x);
        int iToX = (int)Mathf.Max(gridTileIndexMin.x, gridTileIndexMax.x);
        int iFromY = (int)Mathf.Min(gridTileIndexMin.y, gridTileIndexMax.y);
        int iToY = (int)Mathf.Max(gridTileIndexMin.y, gridTileIndexMax.y);
        List<GridTile> allGrids = new List<GridTile>();
        for (int x = iFromX; x <= iToX; x++)
        {
            for (int y = iFromY; y <= iToY; y++)
            {
                allGrids.Add(GetGridTileFromXYIndex(x, y));
            }
        }

        return allGrids;
    }

    /// <summary>
    /// Returns new GridTile objects for up to eight neighbours of tile and leaves mAllGridTiles
    /// untouched. With excludeObstacle set, every in-range neighbour is taken and terrain cost is
    /// ignored; otherwise a neighbour must be free, though the goal index is also allowed when
    /// checkIsDestFree is false. Each copy gets G = tile.G + step cost (+ _MovementCost when above
    /// 0 and obstacles count), H from Heuristicdata, and F = G + H.
    /// </summary>
    public List<GridTile> GetNeighbouringTilesCopy(GridTile tile, GridTile goalTile, bool excludeObstacle, bool checkIsDestFree)
    {
        List<GridTile> neighbours = new List<GridTile>();
        // row steps -_VerticalTiles, 0 and +_VerticalTiles to move one column in x, and col moves
        // one row in z. With _VerticalTiles 10 and tile 23, the candidates are 12, 13, 14, 22, 24,
        // 32, 33 and 34.
        for (int row = -_VerticalTiles; row <= _VerticalTiles; row = row + _VerticalTiles)
        {
            for (int col = -1; col <= 1; col++)
            {
                // These skips keep a tile at y 0 or at the last y from wrapping to the far end of
                // the next column; the index range check handles the first and last columns.
                if(col == -1 && tile._GridTileIndex % _VerticalTiles == 0)
                {
                    continue;
                }

                if(col == 1 && (tile._GridTileIndex + 1) % _VerticalTiles == 0)
                {
                    continue;
                }
                int gridTileIndex = tile._GridTileIndex + row + col;
                if (gridTileIndex >= 0 && gridTileIndex < mAllGridTiles.Count && gridTileIndex != tile._GridTileIndex)
                {
                    if (excludeObstacle || ( (!checkIsDestFree && goalTile._GridTileIndex == gridTileIndex) || mAllGridTiles[gridTileIndex]._IsFree == true))
                    {
                        GridTile newGridTile = new GridTile();
                        newGridTile._GridTileIndex = gridTileIndex;
                        float movementCost = IsTilePresentDiagonally(newGridTile, tile) ? _DiagonalCost : _ForwardCost;
                        if (!excludeObstacle && mAllGridTiles[gridTileIndex]._MovementCost > 0)
                        {
                            movementCost = movementCost + mAllGridTiles[gridTileIndex]._MovementCost;
                        }
                        newGridTile.G = movementCost + tile.G;
                        newGridTile.H = Heuristicdata(mAllGridTiles[gridTileIndex], goalTile);
                        newGridTile.F = newGridTile.G + newGridTile.H;
                        newGridTile._GridTileRect = mAllGridTiles[gridTileIndex]._GridTileRect;
                        newGridTile._Parent = tile;
                        neighbours.Add(newGridTile);
                    }
                }
            }
        }
        
        return neighbours;
    }

    /// <summary>
    /// Like GetNeighbouringTilesCopy, but works on the shared tiles. For each free neighbour it
    /// computes tile.G plus step and terrain cost, and if that is within maxCost it writes the cost
    /// into the neighbour's G when that G is 0 or higher. A G of 0 stands for not yet reached, and
    /// only neighbours whose G changed are returned.
    /// </summary>
    public List<GridTile> UpdateNeighboursWithCost(GridTile tile, float maxCost)
    {
        List<GridTile> neighbours = new List<GridTile>();
        for (int row = -_VerticalTiles; row <= _VerticalTiles; row = row + _VerticalTiles)
        {
            for (int col = -1; col <= 1; col++)
            {
                if (col == -1 && tile._GridTileIndex % _VerticalTiles == 0)
                {
                    continue;
                }

                if (col == 1 && (tile._GridTileIndex + 1) % _VerticalTiles == 0)
                {
                    continue;
                }
                int gridTileIndex = tile._GridTileIndex + row + col;
                if (gridTileIndex >= 0 && gridTileIndex < mAllGridTiles.Count && gridTileIndex != tile._GridTileIndex)
                {
                    if (mAllGridTiles[gridTileIndex]._IsFree == true)
                    {
                        //update cost here
                        GridTile updatedTile = mAllGridTiles[gridTileIndex];
                        float movementCost = IsTilePresentDiagonally(updatedTile, tile) ? _DiagonalCost : _ForwardCost;
                        if (mAllGridTiles[gridTileIndex]._MovementCost > 0)
                        {
                            movementCost = movementCost + mAllGridTiles[gridTileIndex]._MovementCost;
                        }

                        movementCost = movementCost + tile.G;

                        if (movementCost <= maxCost)
                        {
                            if (updatedTile.G == 0)
                            {
                                updatedTile.G = movementCost;
                                neighbours.Add(updatedTile);
                            }
                            else
                            {
                                if (movementCost < updatedTile.G)
                                {
                                    updatedTile.G = movementCost;
                                    neighbours.Add(updatedTile);
                                }
                            }
                        }
                    }
                }
            }
        }

        return neighbours;
    }

    /// <summary>
    /// Returns the shared tile at currTile's index when that index lies in the 3 by 3 block centred
    /// on goalTile, which includes goalTile's own index; otherwise returns null.
    /// </summary>
    public GridTile IsNeighbouringTile(GridTile goalTile, GridTile currTile)
    {
        for (int row = -_VerticalTiles; row <= _VerticalTiles; row = row + _VerticalTiles)
        {
            for (int col = -1; col <= 1; col++)
            {
                if (col == -1 && goalTile._GridTileIndex % _VerticalTiles == 0)
                {
                    continue;
                }

                if (col == 1 && (goalTile._GridTileIndex + 1) % _VerticalTiles == 0)
                {
                    continue;
                }
                int gridTileIndex = goalTile._GridTileIndex + row + col;
                if (gridTileIndex >= 0 && gridTileIndex < mAllGridTiles.Count)
                {
                    if(gridTileIndex == currTile._GridTileIndex)
                    {
                        return mAllGridTiles[gridTileIndex];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Among free tiles in the 3 by 3 block around currTile, currTile included, picks the one whose
    /// Rect corner lies farthest from fromTile's corner; since tiles share one size, this ranks
    /// them as centre distance would. Returns null when none is free or when currTile itself wins.
    /// If the winner lies within radius, recurses from it and returns the deeper result, or the
    /// winner if that is null; past radius, the winner is returned as it is.
    /// </summary>
    public GridTile GetFarthestTile(GridTile currTile, GridTile fromTile, float radius)
    {
        float farthestCost = float.MinValue;
        GridTile retGridTile = null;
        for (int row = -_VerticalTiles; row <= _VerticalTiles; row = row + _VerticalTiles)
        {
            for (int col = -1; col <= 1; col++)
            {
                if (col == -1 && currTile._GridTileIndex % _VerticalTiles == 0)
                {
                    continue;
                }

                if (col == 1 && (currTile._GridTileIndex + 1) % _VerticalTiles == 0)
                {
                    continue;
                }
                int gridTileIndex = currTile._GridTileIndex + row + col;
                if (gridTileIndex >= 0 && gridTileIndex < mAllGridTiles.Count)
                {
                    if (mAllGridTiles[gridTileIndex]._IsFree)
                    {
                        float distance = Vector2.Distance(mAllGridTiles[gridTileIndex]._GridTileRect.position, fromTile._GridTileRect.position);
                        if(distance > farthestCost)
                        {
                            farthestCost = distance;
                            retGridTile = mAllGridTiles[gridTileIndex];
                        }
                    }
                }
            }
        }

        if(retGridTile != null)
        {
            if(retGridTile._GridTileIndex == currTile._GridTileIndex)
            {
                return null;
            }
            else
            {
                if (farthestCost <= radius)
                {
                    GridTile freeTile = GetFarthestTile(retGridTile, fromTile, radius);
                    if (freeTile != null)
                    {
                        return freeTile;
                    }
                    else
                    {
                        return retGridTile;
                    }
                }
            }           
        }

        return retGridTile;
    }

    /// <summary>
    /// Straight-line distance between tile centres in world units, rounded down: centres 3 apart in
    /// x and 4 in z give 5.
    /// </summary>
    private float Heuristicdata(GridTile inTile, GridTile goalTile)
    {
        return Mathf.Floor(Vector2.Distance(inTile._GridTileRect.center, goalTile._GridTileRect.center));
    }

    /// <summary>
    /// Marks the tiles under inObject's collider bounds, so inObject needs a Collider. An
    /// ObstacleInfo makes those tiles taken and stores its height, a TerrainInfo stores its
    /// movement cost, and an object with both does both. Nothing here sets a tile free again.
    /// </summary>
    public void UpdateTiles(Transform inObject)
    {
        Collider inCollider = inObject.GetComponent<Collider>();
        List<GridTile> gridTiles = GetGridTilesFromArea(inCollider.bounds.min, inCollider.bounds.max);
        if (gridTiles == null || gridTiles.Count <= 0)
        {
            return;
        }

        ObstacleInfo obstacleInfo = inObject.GetComponent<ObstacleInfo>();
        TerrainInfo terrainInfo = inObject.GetComponent<TerrainInfo>();

        foreach (GridTile grid in gridTiles)
        {
            if (obstacleInfo != null)
            {
                grid._ObstacleHeight = obstacleInfo._Height;
                grid._IsFree = false;
            }

            if (terrainInfo != null)
            {
                grid._MovementCost = terrainInfo._MovementCost;
            }
        }

    }

    /// <summary>
    /// Returns null on an empty list or an index at or past the end.
    /// </summary>
    public GridTile GetGridTileFromID(int inIndex)
    {
        if (mAllGridTiles == null || mAllGridTiles.Count == 0 || mAllGridTiles.Count <= inIndex)
        {
            return null;
        }

        return mAllGridTiles[inIndex];
    }
    
    /// <summary>
    /// Maps a world point to the tile containing it by its offset from this object, using integer
    /// division by tile size and reading x and z only. With tile width 2, a point 5.3 past the
    /// origin in x lands in column 2. Points before the origin return null, and points past the far
    /// edge get null from GetGridTileFromXYIndex.
    /// </summary>
    public virtual GridTile GetGridTilefromPoint(Vector3 inPoint)
    {
        float posx = this.transform.position.x;
        float posz = this.transform.position.z;

        float x = inPoint.x - posx;
        float y = inPoint.z - posz;

        if (x < 0 || y < 0)
        {
            return null;
        }

        int ix = ((int)x) / mGridTileWidth;
        int iy = ((int)y) / mGridTileLength;

        return GetGridTileFromXYIndex(ix, iy);
    }

    /// <summary>
    /// World centre of a tile at this object's height, mapping Rect y back to z.
    /// </summary>
    public Vector3 GetGridTilePosition(GridTile inTile)
    {
        return new Vector3(inTile._GridTileRect.center.x, this.transform.position.y, inTile._GridTileRect.center.y);        
    }

    /// <summary>
    /// True only when go's collider footprint falls inside the grid and every tile under it is
    /// free; a null object or a footprint off the grid gives false.
    /// </summary>
    public bool CanPlaceItem(GameObject go)
    {
        if (go == null)
        {
            return false;
        }

        Collider inCollider = go.GetComponent<Collider>();
        List<GridTile> gridTiles = this.GetGridTilesFromArea(inCollider.bounds.min, inCollider.bounds.max);
        if (gridTiles == null || gridTiles.Count == 0)
        {
            return false;
        }

        foreach (GridTile grid in gridTiles)
        {
            if (grid == null)
            {
                continue;
            }
            
            if (grid._IsFree == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same filter as GetFreeGridTiles, but returns null instead of an empty list when the grid has
    /// no tiles.
    /// </summary>
    public List<GridTile> GetUnlockedGridTiles()
    {
        if (mAllGridTiles == null || mAllGridTiles.Count == 0)
        {
            return null;
        }

        List<GridTile> gridTiles = new List<GridTile>();
        foreach (GridTile grid in mAllGridTiles)
        {
            if (grid == null)
            {
                continue;
            }

            if (grid._IsFree == true)
            {
                gridTiles.Add(grid);
            }
        }

        return gridTiles;
    }

    /// <summary>
    /// True spawns a highlight on each free tile, and false removes all highlights.
    /// </summary>
    public void HighlightUnlockedGridTiles(bool inHighlight)
    {
        if (inHighlight)
        {
            HighlightGridTiles(GetUnlockedGridTiles());
        }
        else
        {
            UnHighlightGridTiles();
        }
    }

    /// <summary>
    /// Works only after HighlightGridTiles has created mHighLightParent. The clone loses its
    /// BoxCollider, is activated along with its direct children, and is stored in the tile's
    /// _RefTileObject. Reading .material gives this renderer its own material instance, so the tint
    /// leaves the template's shared material unchanged.
    /// </summary>
    protected void AddHighlightTile(GridTile inTile)
    {
        if (mHighLightParent == null)
            return;

        GameObject highlightTile = Instantiate<GameObject>(_GridTileHighlightObject);
        BoxCollider bCollider = highlightTile.GetComponent<BoxCollider>();
        if (bCollider != null)
        {
            Destroy(bCollider);
        }

        highlightTile.transform.rotation = Quaternion.identity;
        highlightTile.transform.position = GetGridTilePosition(inTile);
        highlightTile.name = "HighLight" + inTile._GridTileIndex.ToString();
        highlightTile.transform.parent = mHighLightParent.transform;
        foreach (Transform tr in highlightTile.transform)
        {
            tr.gameObject.SetActive(true);
        }

        highlightTile.SetActive(true);
        Material m = highlightTile.GetComponent<MeshRenderer>().material;
        m.color = _DefaultTileColor;
        inTile._RefTileObject = highlightTile;
    }

    /// <summary>
    /// Does nothing for an empty list or a missing template; otherwise creates the parent object
    /// first, which AddHighlightTile needs.
    /// </summary>
    private void HighlightGridTiles(List<GridTile> inGridTiles)
    {
        if (inGridTiles == null || inGridTiles.Count <= 0 || _GridTileHighlightObject == null)
        {
            return;
        }

        mHighLightParent = new GameObject("HighlightParent");
        foreach (GridTile grid in inGridTiles)
        {
            AddHighlightTile(grid);
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the parent's own transform, so the loop also destroys the
    /// parent; the field is cleared so the next highlight call starts fresh.
    /// </summary>
    private void UnHighlightGridTiles()
    {
        if (mHighLightParent == null)
        {
            return;
        }

        Transform[] trans = mHighLightParent.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            Destroy(t.gameObject);
        }

        Destroy(mHighLightParent);
        mHighLightParent = null;
    }

    /// <summary>
    /// Splits an index back into grid x and y: with _VerticalTiles 10, index 23 gives (2, 3). The
    /// division is on integers, so Floor does not change it. A null tile gives false and (0, 0).
    /// </summary>
    public bool GetGridTileIndex(GridTile inGridTile, out Vector2 outGridTileIndex)
    {
        outGridTileIndex = Vector2.zero;
        if (inGridTile == null)
        {
            return false;
        }

        outGridTileIndex.x = Mathf.Floor((inGridTile._GridTileIndex / this._VerticalTiles));
        outGridTileIndex.y = (inGridTile._GridTileIndex - (outGridTileIndex.x * this._VerticalTiles));

        return true;
    }

    /// <summary>
    /// Inverse of GetGridTileIndex; returns null outside 0 to _HorizontalTiles - 1 in x or 0 to
    /// _VerticalTiles - 1 in y.
    /// </summary>
    public GridTile GetGridTileFromXYIndex(int inIndexX, int inIndexY)
    {
        if (inIndexX >= this._HorizontalTiles || inIndexX < 0 || inIndexY >= this._VerticalTiles || inIndexY < 0)
        {
            return null;
        }

        return GetGridTileFromID(inIndexX * this._VerticalTiles + inIndexY);
    }

    /// <summary>
    /// Counts free tiles, skipping null entries.
    /// </summary>
    public int GetUnlockedGridCount()
    {
        int count = 0;
        foreach (GridTile grid in mAllGridTiles)
        {
            if (grid != null)
            {
                if (grid._IsFree)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Returns false only for the four edge-sharing offsets ±1 and ±_VerticalTiles, so any other
    /// index, including a non-adjacent one, counts as diagonal.
    /// </summary>
    public bool IsTilePresentDiagonally(GridTile inTile, GridTile currentTile)
    {
        int gridTileIndex = currentTile._GridTileIndex;
        if (gridTileIndex + 1 == inTile._GridTileIndex || gridTileIndex - 1 == inTile._GridTileIndex ||
            gridTileIndex + this._VerticalTiles == inTile._GridTileIndex || gridTileIndex - this._VerticalTiles == inTile._GridTileIndex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns a new list of the free tiles, empty when there are none.
    /// </summary>
    public List<GridTile> GetFreeGridTiles()
    {
        List<GridTile> grids = new List<GridTile>();
        foreach (GridTile tile in mAllGridTiles)
        {
            if (tile != null)
            {
                if (tile._IsFree)
                {
                    grids.Add(tile);
                }
            }
        }

        return grids;
    }
}
