// Stand-in for NGUI's UIScrollView: Scroll moves the view's transform; no clipping or dragging.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Moves the local position's y by -iDelta: a negative delta moves the view up.
	/// </summary>
	public void Scroll(float iDelta)
	{
		Vector3 lPosition = transform.localPosition;
		lPosition.y -= iDelta;
		transform.localPosition = lPosition;
	}
}
