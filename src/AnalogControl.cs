/*
 * Builds an on-screen layout for a virtual stick and an attack button from the screen size. It
 * then creates the input controller chosen by StaticGameSettings.ControllerType and acts as a thin
 * front for it. Start loads the textures and finds the GameplayStatus on the "Level" object.
 * InitAnalogControl must run before the first Update or OnGUI, because both of them and every
 * property dereference m_gcGameController. On each unpaused frame, Update asks the controller to
 * refresh its state, and OnGUI draws the stick circles and the button at the rects the controller
 * reports.
 */
using UnityEngine;

public class AnalogControl : MonoBehaviour {
	
	// ==[Member Variables]==
	private Rect m_rectCircleBig;
	private Rect m_rectCircleSmall;
	private Rect m_rectAttackButton;

	private IGameController m_gcGameController;
	private GameplayStatus m_gsGameplayStatus;
	
	// ==[Member Properties]==
	public Vector2 LeftAnalogControlDirection {
		get
        {
			return m_gcGameController.LeftAnalogControlDirection;
		}
	}
	public Vector2 LeftAnalogControlDirectionNormalized {
		get
        {
			return m_gcGameController.LeftAnalogControlDirectionNormalized;
		}
	}
	
	public Vector2 RightAnalogControlDirection {
		get
        {
			return m_gcGameController.RightAnalogControlDirection;
		}
	}
	public Vector2 RightAnalogControlDirectionNormalized {
		get
        {
			return m_gcGameController.RightAnalogControlDirectionNormalized;
		}
	}
	
	public IGameController.ANALOGCONTROLSTATUS LeftAnalogControlStatus {
		get
        {
			return m_gcGameController.LeftAnalogControlStatus;
		}
	}
	
	public IGameController.ANALOGCONTROLSTATUS RightAnalogControlStatus {
		get
        {
			return m_gcGameController.RightAnalogControlStatus;
		}
	}
	
	public bool IsDrawAttackButton {
		get
        {
			return m_gcGameController.DrawAttackButton;
		}
		set
        {
			m_gcGameController.DrawAttackButton = value;
		}
	}
	
	//----------------------------[ Member Functions ]-----------------------------//
	
	void Start() {
		ControllerResourcesLoader.Load();
		m_gsGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
	}
	
	public void InitAnalogControl()
    {
		// Both sides use Screen.width, so the big circle is square. On a 1000x600 screen it is
		// 200x200 at (20, 380), ending 20 px above the bottom edge.
		float cwidth = Screen.width * 0.2f; // AnalogWidth
		float cheight = Screen.width * 0.2f;
		float cx = 20;
		float cy = Screen.height - cheight - 20;
		
		m_rectCircleBig = new Rect(cx, cy, cwidth, cheight);
		
		float swidth = cwidth * 0.5f;
		float sheight = cheight * 0.5f;
		// The small circle is half size and is placed from the big rect's far edges. In the
		// 1000x600 case, sx = 220*0.5 - 50 = 60 and sy = 580 - 100 - 50 = 430, giving a centre of
		// (110, 480).
		float sx = m_rectCircleBig.xMax * 0.5f - swidth * 0.5f;
		float sy = m_rectCircleBig.yMax - cheight * 0.5f - sheight * 0.5f;
		
		m_rectCircleSmall = new Rect(sx, sy, swidth, sheight);
		
		//-----------------------------------------
		// Generic settings for analog controllers
		//-----------------------------------------
		
		float attackButtonWidth = cwidth * 0.7f; // AnalogWidth
		float attackButtonHeight = cwidth * 0.7f;
		// The button side is 70% of the circle width, so 140 on a 1000-wide screen. It sits 20 px
		// from the right edge and flush with the bottom: x = 840, y = 460.
		float attackButtonX = Screen.width - attackButtonWidth - 20;
		float attackButtonY = Screen.height - attackButtonHeight;
		
		m_rectAttackButton = new Rect(attackButtonX, attackButtonY, attackButtonWidth, attackButtonHeight);
		
		//---------------------------------------
		// Analog specific settings
		//---------------------------------------
		
		float maxlenght = (m_rectCircleSmall.center - new Vector2(m_rectCircleBig.xMax, m_rectCircleBig.yMax)).sqrMagnitude;
		// The length is a squared distance, from the small circle's centre to the big rect's
		// bottom-right corner. From (110, 480) to (220, 580) it is 110 squared plus 100 squared =
		// 22100, which scales to 17680.
		maxlenght = maxlenght * 0.8f;
		
		//---------------------------------------
		// Set the game controller
		//---------------------------------------
		
		if (StaticGameSettings.ControllerType == IGameController.CONTROLLERTYPE.CT_MOUSETOUCH)
			m_gcGameController = new MouseTouchGameController();
		else if (StaticGameSettings.ControllerType == IGameController.CONTROLLERTYPE.CT_GAMEPADCONTROLLER)
			m_gcGameController = new GamePadGameController();
		else
			m_gcGameController = new TouchScreenGameController();
		
		// The same big and small rects are passed for both stick slots, so left and right start
		// from one layout.
		m_gcGameController.SetAnalogRectsTouch(m_rectCircleBig, m_rectCircleSmall, m_rectCircleBig, m_rectCircleSmall, m_rectAttackButton);
		m_gcGameController.AnalogMaxLenght = maxlenght;
		// Half the screen width and 30% of the screen height are handed to the controller as
		// limits.
		m_gcGameController.AnalogLimitScreen = Screen.width * 0.5f;
		m_gcGameController.AnalogVerticalLimitScreen = Screen.height * 0.3f;
	}
	
	void Update() {
		if (!m_gsGameplayStatus.IsPaused)
        {
			UpdateAnalogPosition();
		}
	}
	
	public void OnGUI() {
		// The left stick is hidden while paused, but the right stick and the attack button are
		// drawn whether or not the game is paused.
		if (m_gcGameController.IsLeftAnalogPressed && !m_gsGameplayStatus.IsPaused)
        {
			DrawCircleBig();
			DrawCircleSmall();
		}
		
		if (m_gcGameController.IsRightAnalogPressed)
        {
			GUI.DrawTexture(m_gcGameController.RightCircleBig, ControllerResourcesLoader.m_guiCircleAnalogBig);
			GUI.DrawTexture(m_gcGameController.RightCircleSmall, ControllerResourcesLoader.m_guiCircleAnalogSmall);
		}
		
		GUIDrawAttackButton();
	}
	
	private void UpdateAnalogPosition()
    {
		m_gcGameController.UpdateGameController();
	}
	
	private void DrawCircleBig()
    {
		GUI.DrawTexture(m_gcGameController.LeftCircleBig, ControllerResourcesLoader.m_guiCircleAnalogBig);
	}
	
	private void DrawCircleSmall()
    {
		GUI.DrawTexture(m_gcGameController.LeftCircleSmall, ControllerResourcesLoader.m_guiCircleAnalogSmall);
	}
	
	private void GUIDrawAttackButton()
    {
		if (m_gcGameController.DrawAttackButton) // l'allarme lo nasconde
			GUI.DrawTexture(m_gcGameController.AttackButton, ControllerResourcesLoader.m_guiAttackButton);
	}
}
