/*
 * Drives the camera only in Free mode. Each frame it eases the main camera's orthographic size
 * toward a zoom target set by the scroll wheel, and pans by left-mouse drag. Both are skipped
 * while the LineCircle_2DUI_Toggle menu is showing. Pan distance is scaled by the current
 * orthographic size, so a drag covers the same fraction of the view at any zoom.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public CameraMode mode;

    public float moveSpeed = 3.0f;
    public float minOrthoSize = 0.01f;
    public float maxOrthoSize = 50f;
    public float zoomSpeed = 0.2f;

    private float targetZoom;
    /// <summary>
    /// An x of -1 marks that no drag is under way, so the drag branch waits until a button press
    /// stores a real start position.
    /// </summary>
    private Vector3 mouseStartPos = new Vector3(-1, -1, -1);
    private Vector3 startPosition = Vector3.zero;

    private LineCircle_2DUI_Toggle UI;

    void Start()
    {
        targetZoom = Camera.main.orthographicSize;
        UI = FindObjectOfType<LineCircle_2DUI_Toggle>();
    }

    void Update()
    {
        switch (mode)
        {
            case CameraMode.Free:
                FreeMode();
                break;
            default:

                break;
        }
    }

    private void FreeMode()
    {
        if (UI.MenuShowing)             // ignore if menu is showing
            return;

        if (Input.GetAxis("Mouse ScrollWheel") != 0f)
            targetZoom *= Input.GetAxis("Mouse ScrollWheel") > 0 ? 0.8f : 1.25f;

        targetZoom = Mathf.Clamp(targetZoom, minOrthoSize, maxOrthoSize);
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, targetZoom, zoomSpeed);

        if (Input.GetMouseButtonDown(0))
        {
            mouseStartPos = Input.mousePosition;
            startPosition = transform.position;
        }

        if (Input.GetMouseButton(0) && mouseStartPos.x != -1)
        {
            var endPos = Input.mousePosition;

            // Start minus current moves the view against the cursor, so the content follows the
            // mouse. Example: with moveSpeed 3 and size 5, dragging right by half the screen width
            // moves the camera 0.5*3*5 = 7.5 units left.
            Vector3 mouseDelta = (mouseStartPos - endPos);
            mouseDelta.x /= Screen.width;
            mouseDelta.y /= Screen.height;
            mouseDelta *= moveSpeed;

            transform.position = new Vector3(startPosition.x + mouseDelta.x * Camera.main.orthographicSize, startPosition.y + mouseDelta.y * Camera.main.orthographicSize, -10);
        }

        if (Input.GetMouseButtonUp(0))
        {
            mouseStartPos = new Vector3(-1, -1, -1);
        }
    }
}
