/*
 * Builds a grid of tiles whose size comes from the ground plane's scale, marks the cells holding
 * walls as occupied, and then answers tile lookups and path queries through static members. Start
 * must run first: until then the grid and the path finder are null, so GetTile and GetPath fail.
 * The grid has to exist before the wall scan, because the scan writes into it.
 */
using UnityEngine;

public class LevelDescriptor : MonoBehaviour 
{
    /// <summary>
    /// Static, so every caller shares one grid whatever object holds this component.
    /// </summary>
    static private Tile[,] m_tTiles = null;
    static private AStar m_AStar = null;
    static float m_fRows;
    static float m_fColumns;

    public static float Rows
    {
        get { return LevelDescriptor.m_fRows; }
    }

    public static float Columns
    {
        get { return LevelDescriptor.m_fColumns; }
    }
	
	void Start () 
    {
        this.CreateMatrixTiles();
        // Must follow CreateMatrixTiles, since it indexes the grid that call allocates.
        this.ScanAndFillMatrix();

        LevelDescriptor.m_AStar = new AStar();
	}

	// Update is called once per frame
	void Update () 
    {
	}

    private void CreateMatrixTiles()
    {
        GameObject groundPlane = GameObject.Find("GroundPlane");

        if (groundPlane == null)
        {
            Debug.LogError("> Error: Non riesco a trovare il GroundPlane!");
        }
        else
        {
            //Ogni metro è in 10x10 e lo spazio è 100x100 dato che è 10metri di lato
            int iRows = (int)(groundPlane.transform.localScale.x * 10.0f);
            // The cast truncates, so a scale of 2.55 gives 25.5 and then 25 cells.
            int iColumns = (int)(groundPlane.transform.localScale.z * 10.0f);
            LevelDescriptor.m_fRows = iRows;
            LevelDescriptor.m_fColumns = iColumns;

            if (Debug.isDebugBuild)
            {
                Debug.Log(" == Creating Tiles == ");
                Debug.Log(" iRows: " + iRows);
                Debug.Log(" iColumns: " + iColumns);
            }

            LevelDescriptor.m_tTiles = new Tile[iRows, iColumns];

            for (int iRow = 0; iRow < iRows; iRow++)
            {
                for (int iColumn = 0; iColumn < iColumns; iColumn++)
                {
                    LevelDescriptor.m_tTiles[iRow, iColumn] = new Tile(iRow, iColumn);
                }
            }
        }
    }

    private void ScanAndFillMatrix()
    {
        GameObject[] goWalls = GameObject.FindGameObjectsWithTag("level_wall");

        foreach (GameObject eachWall in goWalls)
        {
            // A wall whose indices fall outside the grid makes the array access in GetTile throw.
            Vector2 v2Indeces = Utils.GetMatrixCoordinates(eachWall.transform.position);

            Tile eachTile = GetTile((int)v2Indeces.x, (int)v2Indeces.y);
            eachTile.IsOccupied = true;

            if (Debug.isDebugBuild)
            {
                Debug.Log("Cell[ " + v2Indeces.x + ", " + v2Indeces.y + " ] è ora occupata da una wall");
            }

        }
    }

    public static Tile GetTile(int iRow, int iColumn)
    {
        return LevelDescriptor.m_tTiles[iRow, iColumn];
    }

    public static Tile[] GetPath(Tile i_From, Tile i_To)
    {
        // Passes the whole grid, so the occupied flags set by the wall scan reach the path search.
        return LevelDescriptor.m_AStar.ComputePath(LevelDescriptor.m_tTiles, i_From, i_To);
    }
}
