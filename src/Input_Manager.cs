using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Input Manager")]

public class Input_Manager : MonoBehaviour
{
    /// <summary>
    /// Function variables
    /// </summary>
    private Vector2 TouchStartPos;
    private Vector3 MouseStartPos;
    private int SwipeID = -1;
    private float TouchMinMovement = 10f;
    private float MouseMinMovement = 10f;

    private float DoubleClickStartTime;
    private bool Axis_Lefted;
    private bool Axis_Righted;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per Frame and Checks for Inputs
    void Update()
    {

        // DetectMouseDrags, DetectMouseDoubleClicks and DetectJoySticks run only when called here;
        // only touches are read now.
        DetechHandheldTouches();

    }


    /// <summary>
    /// Detects the touches in the touchscreen, like swipes and double taps
    /// </summary>
    void DetechHandheldTouches()
    {
        foreach (Touch touch in Input.touches)
        {
            // Every frame of a second tap reports tapCount 2; OnDoubleTap is broadcast once, when
            // it begins.
            if (touch.tapCount == 2 && touch.phase == TouchPhase.Began)
            {
                BroadCastCall("OnDoubleTap");
            }
            Vector2 currentPos = touch.position;

            // Only one finger is tracked at a time; other fingers that touch down while SwipeID is
            // set are ignored.
            if (touch.phase == TouchPhase.Began && SwipeID == -1)
            {
                // A new touch
                SwipeID = touch.fingerId;
                TouchStartPos = currentPos;
            }
            else if (touch.fingerId == SwipeID)
            {
                // Recheck movement
                Vector2 vSwipe = currentPos - TouchStartPos;
                if (touch.phase == TouchPhase.Moved && vSwipe.magnitude > TouchMinMovement)
                {
                    // The swipe fires once, as soon as movement passes TouchMinMovement pixels,
                    // and then the finger is released so it cannot fire again.
                    SwipeID = -1;
                    // When the x and y movement are equal the swipe counts as vertical.
                    if (Mathf.Abs(vSwipe.x) > Mathf.Abs(vSwipe.y))
                    {
                        // Horizontal
                        if (vSwipe.x > 0)
                        {

                            BroadCastCall("OnSwipeRight");
                        }
                        else
                        {
                            BroadCastCall("OnSwipeLeft");
                        }
                    }
                    else
                    {
                        // Vertical
                        if (vSwipe.y > 0)
                        {
                            BroadCastCall("OnSwipeUp");
                        }
                        else
                        {
                            BroadCastCall("OnSwipeDown");
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    // The touch was lifted or cancelled without a swipe
                    BroadCastCall("TouchReset");
                    SwipeID = -1;
                }
            }
        }
    }


    /// <summary>
    /// Detects mouse drags, for the purpose of testing swipes using a simulator.
    /// </summary>
    void DetectMouseDrags()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MouseStartPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 vSwipe = Input.mousePosition - MouseStartPos;

            if (vSwipe.magnitude > MouseMinMovement)
            {
                if (Mathf.Abs(vSwipe.x) > Mathf.Abs(vSwipe.y))
                {
                    if (vSwipe.x > 0)
                    {
                        BroadCastCall("OnSwipeRight");
                    }
                    else
                    {
                        BroadCastCall("OnSwipeLeft");
                    }
                }
                else
                {
                    if (vSwipe.y > 0)
                    {
                        BroadCastCall("OnSwipeUp");
                    }
                    else
                    {
                        BroadCastCall("OnSwipeDown");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Detects mouse double clicks, for the purpose of testing double taps using a simulator
    /// </summary>
    void DetectMouseDoubleClicks()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Two button releases less than 0.25 seconds apart count as a double click.
            if (Time.time - DoubleClickStartTime < 0.25f)
            {
                BroadCastCall("OnDoubleTap");
                Time.fixedDeltaTime = 0F;
                // Setting the time to -1 keeps a third fast click from being taken as another
                // double click.
                DoubleClickStartTime = -1.0f;
            }
            else
            {
                DoubleClickStartTime = Time.time;
            }
        }
    }

	void DetectJoySticks()
	{
		// Test If Joysticks are connected
		if(Input.GetJoystickNames().Length <= 0) return;

		// JoyStick Input Null check, requried for TV controllers to work which inputs a -1.0 momentarily
		if(!Axis_Lefted)
		{
			if(Input.GetAxis("Horizontal") < -0.25f)
			{
				Debug.Log("Swiped Left");
				Axis_Lefted = true;
			}
		}
		else if(Input.GetAxis("Horizontal") <= 0.0f && Input.GetAxis("Horizontal") > -0.25f)
		{
			Axis_Lefted = false;
		}

		if(!Axis_Righted)
		{
			if(Input.GetAxis("Horizontal") > 0.25f)
			{
				Debug.Log("Swiped Right");
				Axis_Righted = true;
			}
		}
		else if(Input.GetAxis("Horizontal") >= 0.0f && Input.GetAxis("Horizontal") < 0.25f)
		{
			Axis_Righted = false;
		}
	}



    /// <summary>
    /// Boradcast calls to every GameObject in the Scene
    /// </summary>
    /// <param name="FunctionName"></param>
    private void BroadCastCall(string FunctionName)
    {
        // Every GameObject in the scene is searched and messaged on each event, so cost grows with
        // scene size.
        GameObject[] objectsInScene = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        foreach (GameObject go in objectsInScene)
        {
            go.SendMessage(FunctionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
