/*
 * Turns gamepad axes and the Fire1 button into the analog-stick state defined by IGameController.
 * Each UpdateGameController call reads the left-stick axes "HL" and "VL" and treats movement
 * within plus or minus 0.003 as rest. Otherwise it classifies the tilt, and a Fire1 press then
 * overrides the status for that frame.
 */
using UnityEngine;

public class GamePadGameController : IGameController {
	
	/// <summary>
	/// Any single axis beyond plus or minus 0.999 counts as fully pushed. So (0.7, 0.7) stays
	/// ASS_INCLINED although its length is about 0.99, while (0.2, 1.0) is ASS_OVERINCLINED.
	/// </summary>
	private float m_fControllerHalfValue = 0.999f;
	//----------------------------[ Constructors ]-----------------------------//
	
	public GamePadGameController()
	{
		m_enRightAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_NONE;
	}
	
	//----------------------------[ Member Functions ]-----------------------------//
	
	public override void UpdateGameController()
	{
		if (Input.GetAxis("HL") > 0.003f || 
			Input.GetAxis("HL") < -0.003f || 
			Input.GetAxis("VL") > 0.003f || 
			Input.GetAxis("VL") < -0.003f)
        {
			ComputeLeftAnalog(Input.GetAxis("HL"), Input.GetAxis("VL"));
		}
        else
        {
			m_enLeftAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_NONE;
		}

		if (Input.GetButtonDown("Fire1"))
			m_enLeftAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_BUTTONPRESSED;
	}
	
	protected override void ComputeLeftAnalog(float iX, float iY)
	{
		m_v2LeftAnalogDirection.x = iX;
		m_v2LeftAnalogDirection.y = iY;
		
		if (iX > m_fControllerHalfValue || 
			iX < -m_fControllerHalfValue ||
			iY > m_fControllerHalfValue ||
			iY < -m_fControllerHalfValue)
		{
			m_enLeftAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_OVERINCLINED;
		}
		else
		{
			m_enLeftAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_INCLINED;
		}
	}
	
	protected override void ComputeRightAnalog(float iX, float iY)
	{
		m_v2RightAnalogDirection.x = iX;
		m_v2RightAnalogDirection.y = iY;
		
		if (iX > m_fControllerHalfValue || 
			iX < -m_fControllerHalfValue ||
			iY > m_fControllerHalfValue ||
			iY < -m_fControllerHalfValue)
		{
			m_enRightAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_OVERINCLINED;
		}
		else
		{
			m_enRightAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_INCLINED;
		}
	}
}
