/*
 * Zooms a scrollable map by changing the main camera's orthographic size between a minimum of half
 * the reference height and 1000, driven by a two-finger pinch or the mouse wheel. After each zoom,
 * updateCamare resizes the canvas and the minimap radar frame by size/minOrthoSize. Scrolling is
 * turned off while two fingers move and turned back on when one touch begins or both end. Every
 * frame the radar frame follows the content position divided by 23, the same divisor MiniMap uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinchZoom : MonoBehaviour
{
    private float canvasW;
    private float canvasH;
    private float percentMiniMap = 23f;

    public RectTransform mCanvas;
    public RectTransform rectRada;
    public RectTransform rectContent;
    public ScrollRect mScroll;
    public float orthoZoomSpeed = 2f;
    /// <summary>
    /// Orthographic size change per mouse-wheel step.
    /// </summary>
    private float blinkZoom = 120f;
    private float minOrthoSize = 568f;
    private float maxOrthoSize = 1000f;
    private float scaleCanvas = 1f;

    // Use this for initialization
    void Start()
    {
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        Debug.Log(Screen.width + " " + Screen.height);
        canvasW = Screen.width;
        canvasH = Screen.height;
        mScroll.GraphicUpdateComplete();
        // Screen.height / 2 is integer division. Multiplied by 1136/height, this gives 568 for any
        // even height, e.g. 1080 → 540 × 1.0519 ≈ 568.
        minOrthoSize = Screen.height / 2;
        scaleCanvas = 1136f / Screen.height;
        minOrthoSize *= scaleCanvas;
        // The canvas is scaled to a 1136-unit height; a 1920×1080 screen becomes about
        // 2019.6×1136.
        canvasH *= scaleCanvas;
        canvasW *= scaleCanvas;
        mCanvas.sizeDelta = new Vector2(canvasW, canvasH);
        Camera.main.orthographicSize = minOrthoSize;
    }

    // Update is called once per frame
    void Update()
    {



        if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
            // Scrolling is disabled only when both touches are moving, so the pinch doesn't also
            // drag the content.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    mScroll.horizontal = false;
                    mScroll.vertical = false;
                }
            }

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
            // Positive when the fingers move closer. Example: distance 300 → 280 gives 20, so the
            // size grows by 40 at speed 2 and the view zooms out.
            float difference = prevMagnitude - currentMagnitude;

            if (Camera.main.orthographic)
            {
                Camera.main.orthographicSize += difference * orthoZoomSpeed;

                if (Camera.main.orthographicSize > maxOrthoSize)
                    Camera.main.orthographicSize = maxOrthoSize;

                if (Camera.main.orthographicSize < minOrthoSize)
                    Camera.main.orthographicSize = minOrthoSize;

                updateCamare();
            }
        }
        else if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                mScroll.horizontal = true;
                mScroll.vertical = true;
            }
        }

        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Ended)
                {
                    mScroll.horizontal = true;
                    mScroll.vertical = true;
                }
            }
        }
        // Wheel up enlarges the size by 120 (zooms out) and is clamped only at the top; wheel down
        // shrinks it and is clamped only at the bottom.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            Camera.main.orthographicSize += blinkZoom;

            if (Camera.main.orthographicSize > maxOrthoSize)
                Camera.main.orthographicSize = maxOrthoSize;
            updateCamare();
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            Camera.main.orthographicSize -= blinkZoom;

            if (Camera.main.orthographicSize < minOrthoSize)
                Camera.main.orthographicSize = minOrthoSize;
            updateCamare();
        }
        // Example: content at (-460, 230) puts the radar at (20, -10).
        rectRada.anchoredPosition = new Vector2(-rectContent.anchoredPosition.x / percentMiniMap, -rectContent.anchoredPosition.y / percentMiniMap);
    }

    public void updateCamare()
    {
        // Example: size 852 with min 568 gives 1.5, so the canvas grows to 1.5× and the radar
        // frame scales to 1.5.
        float scaleDraw = Camera.main.orthographicSize / minOrthoSize;
        mCanvas.sizeDelta = new Vector2(canvasW * scaleDraw, canvasH * scaleDraw);
        rectRada.localScale = new Vector3(scaleDraw, scaleDraw);
        // Keeps the scroll position in range after the content size changes.
        mScroll.horizontalNormalizedPosition = Mathf.Clamp(mScroll.horizontalNormalizedPosition, 0, 1);
        mScroll.verticalNormalizedPosition = Mathf.Clamp(mScroll.verticalNormalizedPosition, 0, 1);
    }
}
