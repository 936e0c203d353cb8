/*
 * Drives the virtual sticks from the left mouse button, treating a held button as one touch. Each
 * frame the pointer's zone picks the left stick, the right stick or the attack button. The first
 * frame of a press anchors that stick under the pointer, and later frames measure the offset from
 * the anchor. On release the statuses go back to none and the anchors are cleared.
 */
using UnityEngine;

public class MouseTouchGameController : IGameController
{
	public override void UpdateGameController ()
	{
		if(Input.GetMouseButton(0))
		{
			if(Input.mousePosition.x < m_fAnalogLimitScreen)
			{
				m_bIsLeftAnalogPressed	= true;
				
				if(!m_bLeftAlreadySetted)
				{
					m_rectLeftCircleBig.x 		= Input.mousePosition.x - (m_rectLeftCircleBig.width*0.5f);
					// Mouse y counts from the bottom and GUI rectangles from the top, so y is
					// flipped with Screen.height.
					m_rectLeftCircleBig.y 		= (Screen.height - Input.mousePosition.y) - (m_rectLeftCircleBig.height*0.5f);
					m_bLeftAlreadySetted	= true;
				}
				ComputeLeftAnalog(Input.mousePosition.x,Input.mousePosition.y);
			}
			else
				if(Input.mousePosition.y > m_fAnalogVerticalLimitScreen)
				{
					m_bIsRightAnalogPressed 	= true;
				
					if(!m_bRightAlreadySetted)
					{
						m_rectRightCircleBig.x 		= Input.mousePosition.x - (m_rectRightCircleBig.width*0.5f);
						m_rectRightCircleBig.y 		= (Screen.height - Input.mousePosition.y) - (m_rectRightCircleBig.height*0.5f);
						m_bRightAlreadySetted 		= true;
					}
				
					ComputeRightAnalog(Input.mousePosition.x,Input.mousePosition.y);
				}
				else
				{
					// setto pulsante
				
					m_enLeftAnalogControlStatus		= IGameController.ANALOGCONTROLSTATUS.ASS_BUTTONPRESSED;
				}
		}
		else
		{
			m_enLeftAnalogControlStatus		= IGameController.ANALOGCONTROLSTATUS.ASS_NONE;
			m_enRightAnalogControlStatus    = IGameController.ANALOGCONTROLSTATUS.ASS_NONE;
		}
		
		// In the release frame GetMouseButton is already false, so statuses were reset above;
		// clearing the flags makes the next press anchor anew.
		if(Input.GetMouseButtonUp(0))
		{
			m_bLeftAlreadySetted		= false;
			m_bIsLeftAnalogPressed 		= false;
			m_bRightAlreadySetted		= false;
			m_bIsRightAnalogPressed 	= false;
		}
		
		m_rectLeftCircleSmall.center 	= m_rectLeftCircleBig.center + m_v2LeftAnalogDirection;
		m_rectRightCircleSmall.center 	= m_rectRightCircleBig.center + m_v2RightAnalogDirection;
	}
	
	
	///<summary>
	///computa le nuove coordinate, in base ai valori dati in input dal touch
	///</summary>
	///<param name="iX">posizione X del touch</param>
	///<param name="iY">posizione Y del touch</param>
	protected override void ComputeLeftAnalog(float iX, float iY)
	{
		m_rectLeftCircleSmall.x = iX - m_rectLeftCircleSmall.width*0.5f;
		m_rectLeftCircleSmall.y = (Screen.height - iY) - m_rectLeftCircleSmall.height*0.5f;
			
		m_v2LeftAnalogDirection = m_rectLeftCircleSmall.center - m_rectLeftCircleBig.center;
			
		// sqrMagnitude are just squares of magnitued, so no extraweight is charged
		float l_fLenght = m_v2LeftAnalogDirection.sqrMagnitude;
			
		// Squared length against AnalogMaxLenght: with 3600, a 20-pixel offset (400) is inclined
		// and a 40-pixel one (1600) over-inclined. A zero offset also falls below the threshold
		// and counts as inclined.
		if(l_fLenght < (m_fMaxLenght*0.3f))
			m_enLeftAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_INCLINED;
		else
			if(l_fLenght > 0.0f)
				m_enLeftAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_OVERINCLINED;
				
		// Past the limit the offset keeps its direction but becomes 60 pixels long: (90, 0) with
		// 3600 becomes (60, 0).
		if(l_fLenght > m_fMaxLenght)
		{
			m_v2LeftAnalogDirection.Normalize();
			
			// stretch
			m_v2LeftAnalogDirection.x *= 60.0f;
			m_v2LeftAnalogDirection.y *= 60.0f;
		}	
	}
	///<summary>
	///computa le nuove coordinate, in base ai valori dati in input dal touch
	///</summary>
	///<param name="iX">posizione X del touch</param>
	///<param name="iY">posizione Y del touch</param>
	protected override void ComputeRightAnalog(float iX, float iY)
	{
		m_rectRightCircleSmall.x = iX - m_rectRightCircleSmall.width*0.5f;
		m_rectRightCircleSmall.y = (Screen.height - iY) - m_rectRightCircleSmall.height*0.5f;
			
		m_v2RightAnalogDirection = m_rectRightCircleSmall.center - m_rectRightCircleBig.center;
			
		// sqrMagnitude are just squares of magnitued, so no extraweight is charged
		float l_fLenght = m_v2RightAnalogDirection.sqrMagnitude;
			
		// Same rule as the left stick, for the right stick's offset.
		if(l_fLenght < (m_fMaxLenght*0.3f))
			m_enRightAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_INCLINED;
		else
			if(l_fLenght > 0.0f)
				m_enRightAnalogControlStatus = IGameController.ANALOGCONTROLSTATUS.ASS_OVERINCLINED;
				
		if(l_fLenght > m_fMaxLenght)
		{
			m_v2RightAnalogDirection.Normalize();
			
			// stretch
			m_v2RightAnalogDirection.x *= 60.0f;
			m_v2RightAnalogDirection.y *= 60.0f;
		}	
	}
	
	///<summary>
	///Constructor
	///</summary>
	public MouseTouchGameController(){}
}
