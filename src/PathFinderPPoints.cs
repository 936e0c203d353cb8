/*
 * Picks the direction an enemy should head to reach a target, using line-of-sight raycasts. If the
 * target is visible from the start position, it heads straight for it. Otherwise it builds a
 * growing set of patrolling points seen from a pivot that starts at the target and hops to nearby
 * points, until some point in the set is also visible from the start; it then heads for the
 * closest such point.
 */
using UnityEngine;
using System.Collections;

public class PathFinderPPoints
{
    /// <summary>
    /// -1 has every bit set, so subtracting 1 &lt;&lt; 8 clears just layer 8; raycasts with this
    /// mask see every layer except 8.
    /// </summary>
    public int m_iMaskLayerToSearchPPoints = -1 - (1 << 8);
    public int m_iMaskLayerToSearchPlayer = -1 - (1 << 9);
    private Vector3 m_vPositionToReach;
    private Vector3 m_vCurrentPosition;
    private ArrayList m_aLocalOpenList = new ArrayList();
    private ArrayList m_aLocalOpenListForShortestPath = new ArrayList();
    private ArrayList m_aLocalPivotOpenList = new ArrayList();
    private ArrayList m_aPatrollingPoints = new ArrayList();
    private GameObject m_goPivot;
    private Vector3 m_vDirectionToLook = new Vector3(0,0,0);

    public PathFinderPPoints(ArrayList iPatrollingPoints)
    {
        m_aPatrollingPoints = iPatrollingPoints;
    }

    /// <summary>
    /// Returns true only when the first collider hit by a ray from iStartPos toward iEndPos is
    /// named iName. The ray is not cut off at iEndPos, so a matching object beyond the end point
    /// also counts.
    /// </summary>
    private bool IsReachable(Vector3 iStartPos, Vector3 iEndPos, string iName, int iLayerMask, bool iDrawLine)
    {
        Vector3 direction = iEndPos - iStartPos;
        Ray ray = new Ray(iStartPos, direction);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, iLayerMask))
        {
            if (hit.collider.name == iName)
            {
                if (iDrawLine)
                {
                    Debug.DrawRay(iStartPos, direction, Color.green);
                }
                return true;
            }
        }
        if (iDrawLine)
        {
            Debug.DrawRay(iStartPos, direction, Color.red);
        }
        return false;
    }

	public Vector3 SetNextPositionToReach3(GameObject iStartGO, GameObject iTarget, int iMask)
	{
		m_goPivot = iTarget;
		Vector3 v = iStartGO.transform.position;
		// Casts from a fixed height of 2.1 instead of the object's own y.
		v.y = 2.1f;

        //Verifica se è raggiungibile il giocatore.
		if(IsReachable(v, iTarget.transform.position, iTarget.name, iMask,true))
		{
			m_vPositionToReach = iTarget.transform.position;
			m_vDirectionToLook = (m_vPositionToReach - iStartGO.transform.position);
			m_vDirectionToLook.y = 0;
			// The direction is flattened but not normalised, so its length is the horizontal
			// distance to the target.
			return m_vDirectionToLook;
		}
		else
		{
			//Cerco i punti pathrollling raggiungibili dalla posizione.
			bool found = false;
			int erroreCounter = 0;
			m_aLocalOpenList.Clear();
			m_aLocalOpenListForShortestPath.Clear();
			m_aLocalPivotOpenList.Clear();
			// Each pass adds points seen from the current pivot to the open list. The list is not
			// cleared inside the loop, so points found from earlier pivots stay candidates.
			while (found == false)
			{
				foreach (GameObject target in m_aPatrollingPoints)
				{
					if (!m_aLocalOpenList.Contains(target))
					{
						if (IsReachable(m_goPivot.transform.position, target.transform.position, target.name, m_iMaskLayerToSearchPPoints, true))
						{
							m_aLocalOpenList.Add(target);
						}
					}
				}

			foreach (GameObject target in m_aLocalOpenList)
			{
				if (IsReachable(v, target.transform.position, target.name, m_iMaskLayerToSearchPPoints, true))
				{
					found = true;
					m_aLocalOpenListForShortestPath.Add(target);
				}
			}

			//Se l'ho trovato cerco il migliore altrimenti continuo a spostarmi.
			if (found)
			{
				// Because this starts at 10000, a point 100 or more units away never wins, and
				// m_goPivot then stays on its previous object.
				float winnerDistance = 10000;
				foreach (GameObject target in m_aLocalOpenListForShortestPath)
				{
					Vector3 res = v - target.transform.position;
					float squareDistance = res.sqrMagnitude;
					if (squareDistance < winnerDistance)
					{
						m_goPivot = target;
						winnerDistance = squareDistance;
					}
				}
				m_vPositionToReach = m_goPivot.transform.position;
				m_vDirectionToLook = (m_vPositionToReach - iStartGO.transform.position);
				m_vDirectionToLook.y = 0;
			}
			else
			{
				// No open point is visible from the start yet, so the nearest point not yet used
				// as a pivot becomes the next pivot. If every open point has been used, the pivot
				// stays the same and only the pass limit ends the loop.
				float winnerDistance = 10000;
				foreach (GameObject target in m_aLocalOpenList)
				{
					if (!m_aLocalPivotOpenList.Contains(target))
					{
						Vector3 res = v - target.transform.position;
						float squareDistance = res.sqrMagnitude;
						if (squareDistance < winnerDistance)
						{
							m_goPivot = target;
							winnerDistance = squareDistance;
						}
					}
				}

				m_aLocalPivotOpenList.Add(m_goPivot);
			}
			erroreCounter++;
			// After 100 passes it returns whatever direction was last stored, which may come from
			// an earlier call or still be zero.
			if(erroreCounter>=100)
			{
				Debug.Log("Errore! ");
				Debug.DebugBreak();
				return m_vDirectionToLook;
			}
			

			}
		}
		return m_vDirectionToLook;
	}

}
