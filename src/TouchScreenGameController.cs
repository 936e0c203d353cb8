/*
 * Turns screen touches into a virtual left joystick: a touch on the left three quarters of the
 * screen anchors the stick's big circle where it lands and then moves the knob. A touch on the
 * right quarter reports a button press instead. Rects use GUI coordinates, so touch y values are
 * flipped with Screen.height.
 */
using UnityEngine;

public class TouchScreenGameController : IGameController {

    public TouchScreenGameController()
    {
        m_enRightAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_NONE;

    }
    public override void UpdateGameController()
    {
        foreach(Touch a in Input.touches)
        {
            if(a.position.x < (Screen.width*3.0f)/4.0f)
            {
                m_bIsLeftAnalogPressed = true;
                // Only the first touch after a release anchors the big circle, centred under the
                // finger.
                if(!m_bLeftAlreadySetted)
                {
                    m_rectLeftCircleBig.x = a.position.x - m_rectLeftCircleBig.width*0.5f;
                    m_rectLeftCircleBig.y = Screen.height-a.position.y - m_rectLeftCircleBig.height*0.5f;
                    m_bLeftAlreadySetted = true;
                }

                ComputeLeftAnalog(a.position.x, a.position.y);
            }
            else
            {
                // Right-quarter touches set the left stick's status to ASS_BUTTONPRESSED, not the
                // right stick's.
                m_enLeftAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_BUTTONPRESSED;
            }
        }

        if(Input.touchCount == 0)
        {
            m_enLeftAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_NONE;
            m_enRightAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_NONE;

        }

        // Releasing mouse button 0 clears the anchors, so the next touch re-centres the stick.
        if(Input.GetMouseButtonUp(0))
        {
            m_bLeftAlreadySetted = false;
            m_bIsLeftAnalogPressed = false;
            m_bRightAlreadySetted = false;
            m_bIsRightAnalogPressed = false;
        }

        // The knob is placed at the big circle's centre plus the clamped direction, so after a
        // clamp it sits on the 60-pixel ring.
        m_rectLeftCircleSmall.center = m_rectLeftCircleBig.center + m_v2LeftAnalogDirection;
        m_rectRightCircleSmall.center = m_rectRightCircleBig.center + m_v2RightAnalogDirection;
    }
    protected override void ComputeLeftAnalog(float iX, float iY)
    {
        m_rectLeftCircleSmall.x = iX-m_rectLeftCircleSmall.width*0.5f;
        m_rectLeftCircleSmall.y = Screen.height-iY-m_rectLeftCircleSmall.height*0.5f;
        m_v2LeftAnalogDirection = m_rectLeftCircleSmall.center-m_rectLeftCircleBig.center;

        // Squared length is compared, so m_fMaxLenght is in squared pixels: if it is 3600, a
        // 30-pixel offset (900) is below 1080 and gives INCLINED, 40 pixels (1600) gives
        // OVERINCLINED, and 80 pixels (6400) is clamped to length 60.
        float lAnalogLenght = m_v2LeftAnalogDirection.sqrMagnitude;

        if(lAnalogLenght < m_fMaxLenght*0.3f)
            m_enLeftAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_INCLINED;
        else if(lAnalogLenght > 0)
            m_enLeftAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_OVERINCLINED;

        if(lAnalogLenght > m_fMaxLenght)
        {
            m_v2LeftAnalogDirection.Normalize();
            m_v2LeftAnalogDirection.x *= 60;
            m_v2LeftAnalogDirection.y *= 60;
        }
    }
    /// <summary>
    /// Same as the left stick, for the right stick's fields.
    /// </summary>
    protected override void ComputeRightAnalog(float iX, float iY)
    {
        m_rectRightCircleSmall.x = iX-m_rectRightCircleSmall.width*0.5f;
        m_rectRightCircleSmall.y = Screen.height-iY-m_rectRightCircleSmall.height*0.5f;
        m_v2RightAnalogDirection = m_rectRightCircleSmall.center-m_rectRightCircleBig.center;

        float lAnalogLenght = m_v2RightAnalogDirection.sqrMagnitude;

        if(lAnalogLenght < m_fMaxLenght*0.3f)
            m_enRightAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_INCLINED;
        else if(lAnalogLenght > 0)
            m_enRightAnalogControlStatus = ANALOGCONTROLSTATUS.ASS_OVERINCLINED;

        if(lAnalogLenght > m_fMaxLenght)
        {
            m_v2RightAnalogDirection.Normalize();
            m_v2RightAnalogDirection.x *= 60;
            m_v2RightAnalogDirection.y *= 60;
        }
    }
}
