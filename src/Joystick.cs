using UnityEngine;

public class Joystick : BallMonoBehaviour, IOnGame
{
    // A simple class for a GUI joystick for multitouch devices.  Currently
    // it does not handle multiple joysticks.
    //
    // To use this you should attach it to a GUITexture that is a child
    // of this object.  The script would help you determine the pixelInset
    // (top left corner position and extents of the joystick on the screen).
    // Make sure that this object and all its children are at position 0,
    // 0 in worldspace.
    //
    // The class gives you back a position in the range -1..1 for each axis
    // which is meant to be used for controlling directional movement.  The
    // class also provides a tapCount whose use is optionally provided.
    //
    // This script's origin is the bottom left corner of the screen and the
    // joysticks (0,0) position is that corner.It uses pixelInset, not
    // guiTexture.pixelInset which has an origin in the middle of the gui
    // element for pixelInset.x and pixelInset.y.

    static Joystick[] joysticks; // A static collection of all joysticks
    static bool enumeratedJoysticks = false;
    public bool touchPad; // Is this a TouchPad?
    public Rect touchZone;
    public Rect maxTouchZone;
    public bool normalize; // Normalize output after the dead-zone?
    public Vector2 position; // [-1, 1] in x,y
    public int tapCount; // Current tap count

    private int lastFingerId = -1; // Finger last used for this joystick
    private float tapTimeWindow; // How much time there is left for a tap to occur
    private Vector2 fingerDownPos;
    private GUITexture gui; // Joystick graphic
    private Rect defaultRect; // Default position / extents of the joystick graphic
    private Boundary guiBoundary = new Boundary(); // Boundary for joystick graphic
    private Vector2 guiTouchOffset; // Offset to apply to touch input
    private Vector2 guiCenter; // Center of joystick

    public Vector2 deadZone = Vector2.zero; // Control when position is output

    private static float tapTimeDelta = .3f;

    void Start()
    {
        base.Start();
        gameManager.SetOnGameListener(this);
        // Cache this component at startup instead of looking up every frame	
        gui = GetComponent<GUITexture>();

        maxTouchZone = new Rect(0, 0, Screen.width / 2, Screen.height);
        UpdateSensibilityJoystick();
    }

    public void UpdateSensibilityJoystick()
    {
        var sensibilityBall = BallPlayerPrefs.GetInstance().GetSensibilityBall();

        defaultRect = gui.pixelInset;

        defaultRect.x = 0; // Set X position
        defaultRect.y = 0; // Set Y position
        if (BallPlayerPrefs.GetInstance().GetGameplay() == Config.GAMEPLAY_TOUCH)
        {
            defaultRect.width = 1000f - sensibilityBall * Config.FACTOR_DPI;
            defaultRect.height = 1000f - sensibilityBall * Config.FACTOR_DPI;
        }
        else
        {
            defaultRect.width = 0;
            defaultRect.height = 0;
        }

        transform.position = Vector2.zero; // Zero out the transform

        // Release joystick
        if (touchPad)
        {
            // If there is an actual touchZone (non zero), set it if its changed
            if (gui.texture)
            {
                touchZone = defaultRect;
            }
        }
        else
        {
            // This is an offset for touch input to match with the top left
            // corner of the GUI
            guiTouchOffset.x = defaultRect.width * 0.5f;
            guiTouchOffset.y = defaultRect.height * 0.5f;

            // Cache the center of the GUI, since it doesn't change
            guiCenter.x = defaultRect.x + guiTouchOffset.x;
            guiCenter.y = defaultRect.y + guiTouchOffset.y;

            // Let's build the GUI boundary, so we can clamp joystick movement
            guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
            guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
            guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
            guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
        }
    }

    public void Disable()
    {
        gameObject.SetActive(false);
        enumeratedJoysticks = false;
    }

    public void ResetJoystick()
    {
        // Release the finger control and set the joystick back to the default position
        gui.pixelInset = defaultRect;
        lastFingerId = -1;
        position = Vector2.zero;
        fingerDownPos = Vector2.zero;

        if (touchPad)
            gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.025f);
    }

    public bool IsFingerDown()
    {
        return (lastFingerId != -1);
    }

    public void LatchedFinger(int fingerId)
    {
        // If another joystick has latched this finger, then we must release it
        if (lastFingerId == fingerId)
        {
            ResetJoystick();
        }
    }

    public void FixedUpdate()
    {
        var gameplay = BallPlayerPrefs.GetInstance().GetGameplay();
        if (gameplay == Config.GAMEPLAY_TOUCH)
        {
            // Find all joysticks
            if (!enumeratedJoysticks)
            {
                joysticks = (Joystick[])FindObjectsOfType(typeof(Joystick));
                enumeratedJoysticks = true;
            }

            // Get the fingercount of the last frame
            int fingerCount = Input.touchCount;

            // Calculate necessary effect of held down taps, it it is above the tap time window, it means
            // that it is defined as a hold.
            if (tapTimeWindow > 0)
            {
                tapTimeWindow -= Time.deltaTime;
            }
            else
            {
                tapCount = 0;
            }

            if (fingerCount == 0)
            {
                ResetJoystick();
            }
            else
            {
                for (int i = 0; i < fingerCount; i++)
                {
                    Touch touch = Input.GetTouch(i);

                    // Position the touchZone centered at the touched position
                    if (touch.phase == TouchPhase.Began &&
                        maxTouchZone.Contains(touch.position))
                    {
                        defaultRect = gui.pixelInset;
                        defaultRect.x = touch.position.x - defaultRect.width / 2;
                        defaultRect.y = touch.position.y - defaultRect.height / 2;
                        touchZone = defaultRect;
// On device, we need this to change the rect, used for dynamically touches
                        gui.pixelInset = defaultRect;
                    }


                    var guiTouchPos = touch.position - guiTouchOffset; // Offset the touch position for easier operation
                    var shouldLatchFinger = false;

                    // for TouchFields, fast boundary check
                    if (touchPad)
                    {
                        if (touchZone.Contains(touch.position))
                            shouldLatchFinger = true;
                    }
                    else if (gui.HitTest(touch.position))
                        // for Buttons, better check
                        shouldLatchFinger = true;

                    // Latch the finger if this is a new touch
                    if (shouldLatchFinger &&
                        (lastFingerId == -1 || lastFingerId != touch.fingerId))
                    {
                        if (touchPad)
                        {
                            gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.15f);
                            lastFingerId = touch.fingerId;
                            fingerDownPos = touch.position;
                        }

                        lastFingerId = touch.fingerId;

                        // Accumulate taps if it is within the time window
                        if (tapTimeWindow > 0)
                        {
                            tapCount++;
                        }
                        else
                        {
                            tapCount = 1;
                            tapTimeWindow = tapTimeDelta;
                        }

                        // Tell other joysticks we've latched this finger
                        for (int j = 0; j < joysticks.Length; j++)
                        {
                            Joystick joystick = joysticks[j];
                            if (joystick != this)
                                joystick.LatchedFinger(touch.fingerId);
                        }
                    }


                    if (lastFingerId == touch.fingerId)
                    {
                        // Override the tap count with what the iPhone SDK reports if it is greater
                        // This is a workaround, since the iPhone SDK does not currently track taps
                        // for multiple touches
                        if (touch.tapCount > tapCount)
                            tapCount = touch.tapCount;

                        if (touchPad)
                        {
                            // For a touchpad, the position is relative to where the finger went down
                            position.x = (touch.position.x - fingerDownPos.x) / (touchZone.width / 2);
                            position.y = (touch.position.y - fingerDownPos.y) / (touchZone.height / 2);
                            position = Vector2.ClampMagnitude(position, 1);
                        }
                        else
                        {
                            // Change the location of the joystick graphic to match where the touch is
                            Rect r = gui.pixelInset;
                            r.Set(Mathf.Clamp(guiTouchPos.x, guiBoundary.min.x,
                                    guiBoundary.max.x),
                                Mathf.Clamp(guiTouchPos.y, guiBoundary.min.y,
                                    guiBoundary.max.y),
                                gui.pixelInset.width,
                                gui.pixelInset.height);
                            gui.pixelInset = r;
                        }

                        // Check for finger release
                        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            ResetJoystick();
                        }
                    }
                }
            }

            if (!touchPad)
            {
                // Get a value between -1 and 1 based on the joystick graphic location
                position.x = (gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x;
                position.y = (gui.pixelInset.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y;
            }

            // Adjust for dead zone	
            var absoluteX = Mathf.Abs(position.x);
            var absoluteY = Mathf.Abs(position.y);

            if (absoluteX < deadZone.x)
            {
                // Report the joystick as being at the center if it is within the dead zone
                position.x = 0;
            }
            else if (normalize)
            {
                // Rescale the output after taking the dead zone into account
                position.x = Mathf.Sign(position.x) * (absoluteX - deadZone.x) / (1 - deadZone.x);
            }

            if (absoluteY < deadZone.y)
            {
                // Report the joystick as being at the center if it is within the dead zone
                position.y = 0;
            }
            else if (normalize)
            {
                // Rescale the output after taking the dead zone into account
                position.y = Mathf.Sign(position.y) * (absoluteY - deadZone.y) / (1 - deadZone.y);
            }
        }
    }


    public void OnGame()
    {
        UpdateSensibilityJoystick();
    }


    private class Boundary
    {
        public Vector2 min = Vector2.zero;
        public Vector2 max = Vector2.zero;
    }
}
