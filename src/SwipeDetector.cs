/*
 * Detects quick mouse or touch swipes and turns horizontal ones into tab changes. A press inside
 * the vertical band between m_Top and m_Bottom records the start point and time. On release, a
 * swipe that is both fast and long enough is classed by its angle to the axes, and one of the four
 * handlers runs. Left and right swipes step the shared static idTab within 0 to maxTab - 1 while
 * isCheckPopup is set.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour{
    private const int mMessageWidth = 200;		// ---- Message width
    private const int mMessageHeight = 64;		// ---- Message height
    private int mMessageIndex;
    private Vector2 mStartPosition;
    private float mSwipeStartTime;

    public static bool isCheckPopup = true;
    public static bool checkNext = true;
    public static int idTab = 0;
    public static int maxTab = 0;

    private readonly Vector2 mXAxis = new Vector2(1, 0);
    private readonly Vector2 mYAxis = new Vector2(0, 1);

    private readonly string[] mMessage = new string[]
    {
		string.Empty,
		"Swipe Left",
		"Swipe Right",
		"Swipe Top",
		"Swipe Bottom"
	};

    private const float mAngleRange = 30; // If angle between input and axis is less than 30, it will considered as same direction.
    private const float mMinSwipeDist = 20.0f;
    private const float mMinVelocity = 1000.0f;

    public int m_Top;
    public int m_Bottom;

    // Use this for initialization
    void Start () {}

    private void Update(){
        if (Input.GetMouseButtonDown(0)){
            int topY = Screen.height;
            // m_Top and m_Bottom are margins in a 1136-high layout, scaled to the screen: with
            // Screen.height 2272 and m_Top 100, top01 is 200 and presses above y = 2072 are
            // ignored.
            float top01 = topY * m_Top / 1136;
            float bottom01 = topY * m_Bottom / 1136;
            float top02 = topY - top01;
            float bottom02 = bottom01;
            if (Input.mousePosition.y > top02)
                return;
            if (Input.mousePosition.y < bottom02)
                return;

            mStartPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            mSwipeStartTime = Time.time;
        }

        if (Input.GetMouseButtonUp(0)){
            float timeDelta = Time.time - mSwipeStartTime;
            Vector2 endPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector2 swipeVector = endPosition - mStartPosition;

            // Velocity is in pixels per second; for example, 102 pixels in 0.05 s gives about
            // 2040, above the 1000 minimum.
            float velocity = swipeVector.magnitude / timeDelta;

            if ((velocity > mMinVelocity) && (swipeVector.magnitude > mMinSwipeDist)){
                swipeVector.Normalize();

                // A dot product with a unit axis gives the cosine of the angle; for a swipe of
                // (100, 20) that is about 0.98, or about 11 degrees, which counts as right.
                float angleOfSwipe = Vector2.Dot(swipeVector, mXAxis);
                angleOfSwipe = Mathf.Acos(angleOfSwipe) * Mathf.Rad2Deg;

                if (angleOfSwipe < mAngleRange){
                    OnSwipeRight();
                }
                else if ((180.0f - angleOfSwipe) < mAngleRange){
                    OnSwipeLeft();
                }
                else{
                    // A swipe within 30 degrees of neither right nor left gets the same test
                    // against the y axis, where up points toward the top of the screen because
                    // mouse y grows upward.
                    angleOfSwipe = Vector2.Dot(swipeVector, mYAxis);
                    angleOfSwipe = Mathf.Acos(angleOfSwipe) * Mathf.Rad2Deg;

                    if (angleOfSwipe < mAngleRange)
                    {
                        OnSwipeTop();
                    }
                    else if ((180.0f - angleOfSwipe) < mAngleRange)
                    {
                        OnSwipeBottom();
                    }
                    else
                    {
                        mMessageIndex = 0;
                    }
                }

            }
        }
    }
    // Method Swipe
    void OnSwipeLeft()
    {
        mMessageIndex = 1;
        if (isCheckPopup && idTab < maxTab - 1) idTab++;
        Debug.Log("------ swipe left");
    }

    void OnSwipeRight()
    {
        mMessageIndex = 2;
        if (isCheckPopup && idTab > 0) idTab--;
        Debug.Log("------ swipe right");
    }
    void OnSwipeTop()
    {
        mMessageIndex = 3;
        Debug.Log("------ swipe top");
    }
    void OnSwipeBottom()
    {
        mMessageIndex = 4;
        Debug.Log("------ swipe bottom");
    }
}
