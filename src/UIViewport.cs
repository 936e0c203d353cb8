/*
 * Maps two world-space marker transforms, seen through a source camera, to a normalized screen
 * rectangle and applies it to this camera each late update. The camera's orthographic size is then
 * scaled to the rectangle's height. Start must run first to cache the camera and fall back to
 * Camera.main.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera gives you an ability to make it show only a selected portion of the screen.
/// The script will automatically set the camera's rect such that only part of it will be rendered.
/// NOTE: If you plan to use this script at the same time as UIDraggePanelContents, make sure this script's Start()
/// function executes before UIDraggablePanel's -- lower this script's script execution order.
/// </summary>
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Screen y grows upward, so bottomRight gives the bottom edge; on 800x600 with tl
            // (100,500) and br (300,200) the rect is (0.125, 0.333, 0.25, 0.5).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
