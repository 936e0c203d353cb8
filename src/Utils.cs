using UnityEngine;

/// <summary>
/// Funzioni di utilità comuni: log e conversione da posizione nel mondo a cella della griglia.
/// </summary>
public class Utils
{
	public static void Log(string iMessage)
	{
		Debug.Log(iMessage);
	}

	/// <summary>
	/// Returns (row, column) of the ground plane tile under iWorldPosition. The plane is 10 units a
	/// side at scale 1 and LevelDescriptor gives it scale*10 rows (along x) and columns (along z),
	/// so a tile is one unit; positions off the plane are clamped to its border tiles.
	/// </summary>
	public static Vector2 GetMatrixCoordinates(Vector3 iWorldPosition)
	{
		Transform tGround = GameObject.Find("GroundPlane").transform;
		int iRows = (int)(tGround.localScale.x * 10.0f);
		int iColumns = (int)(tGround.localScale.z * 10.0f);

		float fRow = iWorldPosition.x - (tGround.position.x - iRows * 0.5f);
		float fColumn = iWorldPosition.z - (tGround.position.z - iColumns * 0.5f);

		int iRow = Mathf.Clamp(Mathf.FloorToInt(fRow), 0, iRows - 1);
		int iColumn = Mathf.Clamp(Mathf.FloorToInt(fColumn), 0, iColumns - 1);

		return new Vector2(iRow, iColumn);
	}
}
