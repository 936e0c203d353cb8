using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ricerca A* sulla matrice di Tile del livello. Si muove nelle quattro direzioni, ogni passo
/// costa 10 (G), la stima (H) è la distanza di Manhattan per 10, F = G + H.
/// Le celle occupate (muri) non si attraversano.
/// </summary>
public class AStar
{
	private const int STEPCOST = 10;

	/// <summary>
	/// Returns the tiles from iFrom to iTo, both included; an empty array when iTo can't be
	/// reached.
	/// </summary>
	public Tile[] ComputePath(Tile[,] iTiles, Tile iFrom, Tile iTo)
	{
		List<Tile> lOpen = new List<Tile>();
		HashSet<Tile> hsClosed = new HashSet<Tile>();
		Dictionary<Tile, Tile> dParents = new Dictionary<Tile, Tile>();
		int[,] aDirections = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };

		iFrom.G = 0;
		iFrom.H = Heuristic(iFrom, iTo);
		iFrom.F = iFrom.H;
		lOpen.Add(iFrom);

		while (lOpen.Count > 0)
		{
			Tile tCurrent = lOpen[0];
			foreach (Tile tOpen in lOpen)
			{
				if (tOpen.F < tCurrent.F)
				{
					tCurrent = tOpen;
				}
			}

			if (tCurrent == iTo)
			{
				List<Tile> lPath = new List<Tile>();
				for (Tile tStep = iTo; tStep != iFrom; tStep = dParents[tStep])
				{
					lPath.Insert(0, tStep);
				}
				lPath.Insert(0, iFrom);
				return lPath.ToArray();
			}

			lOpen.Remove(tCurrent);
			hsClosed.Add(tCurrent);

			for (int iDir = 0; iDir < 4; iDir++)
			{
				int iX = tCurrent.x + aDirections[iDir, 0];
				int iY = tCurrent.y + aDirections[iDir, 1];
				if (iX < 0 || iY < 0 || iX >= iTiles.GetLength(0) || iY >= iTiles.GetLength(1))
				{
					continue;
				}

				Tile tNext = iTiles[iX, iY];
				if (tNext.IsOccupied || hsClosed.Contains(tNext))
				{
					continue;
				}

				int iG = tCurrent.G + STEPCOST;
				bool bIsOpen = lOpen.Contains(tNext);
				if (!bIsOpen || iG < tNext.G)
				{
					dParents[tNext] = tCurrent;
					tNext.G = iG;
					tNext.H = Heuristic(tNext, iTo);
					tNext.F = tNext.G + tNext.H;
					if (!bIsOpen)
					{
						lOpen.Add(tNext);
					}
				}
			}
		}

		return new Tile[0];
	}

	private int Heuristic(Tile iFrom, Tile iTo)
	{
		return (Mathf.Abs(iFrom.x - iTo.x) + Mathf.Abs(iFrom.y - iTo.y)) * STEPCOST;
	}
}
