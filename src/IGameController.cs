/*
 * Holds the shared state of two on-screen virtual sticks and an attack button: touch rectangles,
 * each stick's offset and status, and the limits that split the screen into zones. A concrete
 * controller fills these in from UpdateGameController once per frame, through ComputeLeftAnalog
 * and ComputeRightAnalog, and other code reads them through the properties. SetAnalogRectsTouch
 * supplies the rectangles before use. The screen limits are read from Screen.width and
 * Screen.height when the object is built, so they keep that size unless set again.
 */
using UnityEngine;



/// <summary>
/// For the mover, none means stand still, inclined means sneak, over-inclined means run and button
/// pressed means attack.
/// </summary>
public abstract class IGameController 
{
	#region ENUMERATORI
	///<summary>
	///ANALOGCONTROLSTATUS -> Controlla lo stato dell'analogico, indica quanto e' stato "inclinato"
	///</summary>
	public enum ANALOGCONTROLSTATUS
	{
		///<summary>
		///non e' stato premuto
		///</summary>
		ASS_NONE,
		
		///<summary>
		///e' stato inclinato
		///</summary>
		ASS_INCLINED,
		
		///<summary>
		///e' stato oversato oltre le sue coordinate
		///</summary>
		ASS_OVERINCLINED,
		
		///<summary>
		///e' stato trattato come pulsante
		///</summary>
		ASS_BUTTONPRESSED
	}
	
	///<summary>
	///CONTROLLLERTYPE -> indica il tipo di controller del gioco
	///</summary>
	public enum CONTROLLERTYPE
	{
		///<summary>
		///simulare il touch con il mouse
		///</summary>
		CT_MOUSETOUCH,
		
		///<summary>
		///usare il controller/joystick dell'umano
		///</summary>
		CT_GAMEPADCONTROLLER,
		
		///<summary>
		///usare il reale touch screen in mobile
		///</summary>
		CT_TOUCHDEVICE
	}
	#endregion ENUMERATORI
	
	
	#region VARIABILI PRIVATE
	
	///<summary>
	///tipologia dell'input del gioco (controller,touch screen,mouse)
	///</summary>
	protected CONTROLLERTYPE m_enControllerType;
	
	///<summary>
	///velocita'/lunghezza dell'input stick
	///</summary>
	protected float m_fMaxLenght;
	
	///<summary>
	///mantiene la direzione vettoriale dell'analogico sinistro
	///</summary>
	protected Vector2 m_v2LeftAnalogDirection = new Vector2(0,0);
	
	///<summary>
	///mantiene la direzione vettoriale dell'analogico destro
	///</summary>
	protected Vector2 m_v2RightAnalogDirection = new Vector2(0,0);
	
	///<summary>
	///distanza dello screen limit sinistro
	///</summary>
	protected float m_fAnalogLimitScreen		= Screen.width*0.75f;
	
	///<summary>
	///distanza limit verticale inferiore
	///</summary>
	protected float m_fAnalogVerticalLimitScreen	= Screen.height*0.5f;
	
	///<summary>
	///mantiene lo stato dell'analogico sinistro, cioe' se e' inclinato, overinclinato, premuto o meno
	///</summary>
	protected ANALOGCONTROLSTATUS m_enLeftAnalogControlStatus;
	
	///<summary>
	///mantiene lo stato dell'analogico destro, cioe' se e' inclinato, overinclinato, premuto o meno
	///</summary>
	protected ANALOGCONTROLSTATUS m_enRightAnalogControlStatus;
	
	///<summary>
	///racchiude l'area da toccare per l'analogico sinistro
	///</summary>
	protected Rect	m_rectLeftCircleBig;
	///<summary>
	///racchiude l'area della parte a muoversi
	///</summary>
	protected Rect	m_rectLeftCircleSmall;
	
	///<summary>
	///racchiude l'area da toccare per l'analogico destro
	///</summary>
	protected Rect	m_rectRightCircleBig;
	///<summary>
	///racchiude l'area della parte a muoversi
	///</summary>
	protected Rect	m_rectRightCircleSmall;
	
	///<summary>
	///rettangolo di richiamo per la gestione del pulsante di attacco
	///</summary>
	protected Rect m_rectAttackButton;
	
	///<summary>
	///indica se il pulsante di attacco e' disegnato
	///</summary>
	protected bool m_bIsDrawAttackButton = true;
	
	///<summary>
	///utilizzato per controllare se lo stick sinistro e' premuto
	///</summary>
	protected bool m_bIsLeftAnalogPressed;
	///<summary>
	///utilizzato per controllare se lo stick destro e' premuto
	///</summary>
	protected bool m_bIsRightAnalogPressed;
	
	///<summary>
	///primo posizionamento degli stick
	///</summary>
	protected bool m_bLeftAlreadySetted;
	///<summary>
	///primo posizionamento degli stick
	///</summary>
	protected bool m_bRightAlreadySetted;
	#endregion VARIABILI PRIVATE
	
	
	#region VARIABILI PUBBLICHE
	
	///<summary>
	///restituisce la direzione dell'analogico impostato a sinistra
	///</summary>
	public Vector2 LeftAnalogControlDirection
	{
		// The offset in pixels from the big circle's centre to the small one, in GUI coordinates
		// where y grows downward. It is not unit length, and MouseTouchGameController stretches it
		// to 60 pixels once its squared length passes AnalogMaxLenght.
		get{return m_v2LeftAnalogDirection;}
	}
	
	///<summary>
	///restituisce la direzione dell'analogico impostato a destra
	///</summary>
	public Vector2 RightAnalogControlDirection
	{
		get{return m_v2RightAnalogDirection;}
	}
	
	///<summary>
	///restituisce la direzione NORMALIZZATA dell'analogico impostato a sinistra
	///</summary>
	public Vector2 LeftAnalogControlDirectionNormalized
	{
		// Unity gives a zero vector for an offset too short to normalize, so callers get a unit
		// vector or zero.
		get{return m_v2LeftAnalogDirection.normalized;}
	}
	
	///<summary>
	///restituisce la direzione NORMALIZZATA dell'analogico impostato a destra
	///</summary>
	public Vector2 RightAnalogControlDirectionNormalized
	{
		get{return m_v2RightAnalogDirection.normalized;}
	}
	
	///<summary>
	///limite massimo di distanza dell'analogico
	///</summary>
	public float AnalogMaxLenght
	{
		// Compared against squared offsets, so 3600 means 60 pixels, and the inclined zone lies
		// below 0.3 of it, 1080, about 33 pixels.
		get{return m_fMaxLenght;}
		set{m_fMaxLenght = value;}
	}
	
	///<summary>
	///gestisce la lunghezza orizzontale dello schermo limite sinsitro
	///</summary>
	public float AnalogLimitScreen
	{
		// Pointer x below this belongs to the left stick; at or above it, the vertical limit
		// separates right stick from attack button. On a 1920-pixel screen the split is 1440.
		get{return m_fAnalogLimitScreen;}
		set{m_fAnalogLimitScreen = value;}
	}
	
	///<summary>
	///gestisce l'altezza verticale dello schermo limite sinsitro
	///</summary>
	public float AnalogVerticalLimitScreen
	{
		// Compared with pointer y, counted from the bottom: above it is the right stick, at or
		// below it the attack button.
		get{return m_fAnalogVerticalLimitScreen;}
		set{m_fAnalogVerticalLimitScreen = value;}
	}
	
	///<summary>
	///ritorna lo stato del controller
	///</summary>
	public ANALOGCONTROLSTATUS LeftAnalogControlStatus
	{
		// Keeps its last value while the button is held in the right stick zone; only the left
		// zone, the button zone or an idle button change it.
		get{return m_enLeftAnalogControlStatus;}
	}
	
	///<summary>
	///ritorna lo stato del controller
	///</summary>
	public ANALOGCONTROLSTATUS RightAnalogControlStatus
	{
		get{return m_enRightAnalogControlStatus;}
	}
	
	///<summary>
	///ritorna il rettangolo del cerchio grande sinistro
	///</summary>
	public Rect LeftCircleBig
	{
		// Its x and y are replaced by the anchor on each new press, so only the size given to
		// SetAnalogRectsTouch lasts.
		get{return m_rectLeftCircleBig;}
	}
	
	///<summary>
	///ritorna il rettangolo del cerchio piccolo sinistro
	///</summary>
	public Rect LeftCircleSmall
	{
		// Repositioned every frame at the big circle's centre plus the offset, so it shows the
		// clamped stick, not the raw pointer.
		get{return m_rectLeftCircleSmall;}
	}
	
	///<summary>
	///ritorna il rettangolo del cerchio grande destro
	///</summary>
	public Rect RightCircleBig
	{
		get{return m_rectRightCircleBig;}
	}
	
	///<summary>
	///ritorna il rettangolo del cerchio piccolo destro
	///</summary>
	public Rect RightCircleSmall
	{
		get{return m_rectRightCircleSmall;}
	}
	///<summary>
	///ritorna l'area di tocco/click del pulsante di attacco
	///</summary>
	public Rect AttackButton
	{
		get{return m_rectAttackButton;}
	}
	
	///<summary>
	///controlla se l'analogico sinistro e' premuto
	///</summary>
	public bool IsLeftAnalogPressed
	{
		get{return m_bIsLeftAnalogPressed;}
		set{m_bIsLeftAnalogPressed 	= value;}
	}
	///<summary>
	///controlla se l'analogico destro e' premuto
	///</summary>
	public bool IsRightAnalogPressed
	{
		get{return m_bIsRightAnalogPressed;}
		set{m_bIsRightAnalogPressed 	= value;}
	}
	
	///<summary>
	///primo posizionamento
	///</summary>
	public bool LeftAlreadySetted
	{
		// False means the next press in this zone anchors the big circle under the pointer;
		// cleared on release, so each touch starts a fresh stick.
		get{return m_bLeftAlreadySetted;}
		set{m_bLeftAlreadySetted 	= value;}
	}
	
	///<summary>
	///primo posizionamento
	///</summary>
	public bool RightAlreadySetted
	{
		get{return m_bRightAlreadySetted;}
		set{m_bRightAlreadySetted 	= value;}
	}
	
	///<summary>
	///controlla se il pulsante di attacco e' disegnato o meno 
	///</summary>
	public bool DrawAttackButton
	{
		get{return m_bIsDrawAttackButton;}
		set{m_bIsDrawAttackButton = value;}
	}
	#endregion VARIABILI PUBBLICHE
	
	
	#region FUNZIONI
	///<summary>
	///aggiorna il gamecontroller di tipo corrente
	///</summary>
	public abstract void UpdateGameController();
	
	///<summary>
	///computa le nuove coordinate, in base ai valori dati in input dal touch
	///</summary>
	///<param name="iX">posizione X del touch</param>
	///<param name="iY">posizione Y del touch</param>
	protected abstract void ComputeLeftAnalog(float iX, float iY );
	///<summary>
	///computa le nuove coordinate, in base ai valori dati in input dal touch
	///</summary>
	///<param name="iX">posizione X del touch</param>
	///<param name="iY">posizione Y del touch</param>
	protected abstract void ComputeRightAnalog(float iX, float iY );
	
	///<summary>
	///imposta il rettangolo dell'area da toccare per il controllo
	///</summary>
	///<param name="iLeftBigCircle">grande cerchio sinistro da toccare</param>
	///<param name="iLeftSmallCircle">piccolo cerchio sinistro da toccare</param>
	///<param name="iRightBigCircle">grande cerchio destro da toccare</param>
	///<param name="iRightSmallCircle">piccolo cerchio destro da toccare</param>
	///<param name="iAttackButton">piccolo pulsante di attacco</param>
	public void SetAnalogRectsTouch(Rect iLeftBigCircle, Rect iLeftSmallCircle, Rect iRightBigCircle, Rect iRightSmallCircle, Rect iAttackButton)
	{
		// The big circles' sizes center the anchor on the pointer and the small circles' sizes
		// center the knob, so this must be called before updates; with zero-size rectangles both
		// sit exactly at the pointer.
		m_rectLeftCircleBig 		= iLeftBigCircle;
		m_rectLeftCircleSmall		= iLeftSmallCircle;
		m_rectRightCircleBig 		= iRightBigCircle;
		m_rectRightCircleSmall		= iRightSmallCircle;
		m_rectAttackButton			= iAttackButton;
		
		
	}
	#endregion FUNZIONI
}
