/*
 * Runs a level as a message-driven state machine. Start builds one IGameState object per gameplay
 * phase, enters the intro statistics state, and gathers coins, alarm pickups and hiding points by
 * tag. Other components report events through SendGameplayMessage, which maps each message to a
 * target state and calls ChangeState. ChangeState de-initialises the current state, initialises
 * the new one and forwards the message to every registered observer. Update drives the current
 * state and the GUI timer and, every 0.2 seconds, runs distance checks that pick up coins, trigger
 * alarms and detect the end point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameplayStatus : MonoBehaviour
{
	/// <summary>
	/// Base phase that overlay states such as walls, doors and pause return to. It starts as the
	/// enum's first value, GMS_PRESENTATIONLEVEL, and becomes GMS_SNEAKING only when
	/// GPM_ENDLEVELPRESENTATION arrives.
	/// </summary>
	private GAMEPLAYSTATUS m_enCurrentState;
	private IGameState m_gsCurrentGameState;
	/// <summary>
	/// One state object per phase, looked up by StatusID in GetGameState; filled in Start before
	/// the first ChangeState.
	/// </summary>
	private ArrayList m_gsStates = new ArrayList();
	/// <summary>
	/// Observers are notified on every accepted transition in registration order. Duplicates are
	/// kept, so a class registered twice hears each message twice.
	/// </summary>
	private ArrayList m_aObservers = new ArrayList();
	private GameObject m_goProtagonist;
	private GameObject m_goEndLevelPoint;
	private ArrayList m_aCoins = new ArrayList();
	private ArrayList m_aMalusAllarm = new ArrayList();
    private ArrayList m_aHidingPoints = new ArrayList();
	private string m_sLevelID;
	/// <summary>
	/// Gates the periodic checks. It is cleared on level completion (end point or debug key B), so
	/// GPM_LEVELCOMPLETED is sent only once from those paths.
	/// </summary>
	private bool m_bIsGameStarted = true;
	private float m_fLevelTime;
	private float m_fTimePassed;
    private bool m_bStillStealth = true;
    private GameLevelInfo m_cGameLevelInfo;
    private int m_iRupeeTaken = 0;
    private int m_iEnemiesKilled = 0;
    TimeCountManager m_tcmCountManager = new TimeCountManager();
	public GUITimer m_guiTimer;
    /// <summary>
    /// While true, SendGameplayMessage drops every message except GPM_GAMEPAUSE_OFF.
    /// </summary>
    private bool m_bPaused = false;
    private InGameGUISystem m_cGameGUISystem;
	
	
	//Fix checks, this add performance quality
	private float m_fFixedCheckInterval = 0.2f;
	/// <summary>
	/// Next Time.time at which PerformFixedCheckControls may run; 0 lets the first frame run it.
	/// </summary>
	private float m_fFixedCheckNextTime = 0.0f;

    private Rect m_btnDebugHardMode = new Rect(Screen.width * 0.5f - 100, Screen.height - 50, 100, 50);

	/// <summary>
	/// Phase saved when a warning begins and restored by GPM_WARNINGENDED. It is also the target
	/// passed for attack, rupee and power-up messages, which do not switch state.
	/// </summary>
	private GAMEPLAYSTATUS m_enStealthStatus = GAMEPLAYSTATUS.GMS_SNEAKING;

	/**			PROPERTY		*/
	
	public GAMEPLAYSTATUS CurrentState
	{
		// Reads the live state object, so during a wall, door or pause overlay it reports that
		// overlay rather than m_enCurrentState.
		get{ return this.m_gsCurrentGameState.StatusID; }
	}
    public bool IsPaused
    {
        get { return this.m_bPaused; }
    }
	public string LevelCurrentID
	{
		get{ return this.m_sLevelID; }
	}
	
	public float TimePassed
	{
		// Set only in PerformLevelCompleted; zero before that.
		get{ return this.m_fTimePassed; }
	}
    public GameLevelInfo CurrentGameLevelInfo
    {
        get { return this.m_cGameLevelInfo; }
    }
    public bool StillStealth
    {
        get {return this.m_bStillStealth;}
    }
    public int RupeeTaken
    {
        get { return this.m_iRupeeTaken; }
    }
    public int EnemiesKilled
    {
        get { return this.m_iEnemiesKilled; }
    }
    public float CurrentTime
    {
        // Live timer reading, unlike TimePassed, which is frozen at level completion.
        get { return this.m_guiTimer.GetTimePassed(); }
    }
    public string CurrentTimeInString
    {
        get { return this.m_guiTimer.getTime(); }
    }

	
	/**			ENUM MESSAGES		*/
	public enum GAMEPLAYMESSAGES
	{
		GPM_NONE,
		GPM_ALLARM,
		GPM_HEARSOMETHING,
		GPM_ENDALLARMPRESENTATION,
		GPM_ENDSTATISTICINTROLEVEL,
		GPM_ENDPOINTREACHED,
		GPM_ENDLEVELPRESENTATION,
		GPM_ATTACKFROMPLAYER,
		GPM_ATTACKFROMPLAYEROVER,
		GPM_LEVELCOMPLETED,  
		GPM_OUTROLEVELENDED,
		GPM_PLAYERHITENEMY,
		GPM_ENEMYHITTENEND,
		
		GPM_PLAYERONAWALL,
		GPM_PLAYERONAWALLENDED,
		GPM_PLAYEROUTAWALL,
		GPM_PLAYEROUTAWALLENDED,
		
		GPM_ENEMYHITPLAYER,
		GPM_GAMEOVERSCENEENDED,
		
		GPM_ENEMYSCREAM_ON,
		GPM_ENEMYSCREAM_OFF,
		
		GPM_RUPIETAKEN,
		
		GPM_POWERUPSPEEDTAKEN,
		GPM_POWERUPSPEEDEND,
		
		GPM_POWERUPSILENCETAKEN,
		GPM_POWERUPSILENCEEND,
		
		GPM_POWERUPINVISIBILITYTAKEN,
		GPM_POWERUPINVISIBILITYEND,

        GPM_POWERUPABOUTTOEND,
		
		GPM_WARNINGENDED,
        GPM_PLAYERHITTENEND,
        GPM_ACTIONBUTTONPRESSED_OPENDOOR,
        GPM_OPENDOORPRESENTATIONOVER,
        GPM_PATROLINGPOINTREACHED,
        GPM_PATROLINGPOINTREACHEDLEAVE,
        GPM_GAMEPAUSE_ON,
        GPM_GAMEPAUSE_OFF,
        GPM_PLAYER_FALL,
        GPM_PLAYER_ON_SPIKE,
        GPM_SPIKEHITPLAYER,
        GPM_AXEHITPLAYER,
		GPM_SPIKEBOMBHITPLAYER,
        GPM_PLAYER_ON_PUDDLE,
        GPM_PLAYER_OFF_PUDDLE,
        GPM_ENEMYSLEEP_ON,
        GPM_ENEMYSLEEP_OFF,
        GPM_ENEMYREACHEDSUSPECTEDPOS,
        GPM_ENEMYREACHEDSUSPECTEDPOS_END,
        GPM_SUSPECTENDED,
        GPM_ENEMYDEADANIMATION_END
	}
	
	public enum GAMEPLAYSTATUS
	{
		GMS_PRESENTATIONLEVEL = 0,
		GMS_STATISTICINTROLEVEL,
		GMS_STARTLEVEL,
		GMS_ENDLEVEL,
		GMS_SNEAKING,
		GMS_CHASING,
		GMS_ALLARM,
		GMS_WARNING,
		GMS_PLAYERDEAD,
		GMS_ENEMYHITTEN,
		GMS_ONAWALL,
		GMS_OFFAWALL,
		GMS_OUTROLEVEL,
        GMS_STATISTICOUTROLEVEL,
		GMS_GAMEOVER,
        GMS_OPENDOORPRESENTATION,
        GMS_GAMEOVERSCENE,
        GMS_FALLGAMEOVERSCENE,
        GMS_GAMEPAUSE
	}
	
	
	/**			FUNCTIONS		*/
	
	public void Start(){
		// Restores normal speed on every level load, whatever scale the previous scene ended with.
		Time.timeScale = 1.0f;
        // The music object is optional; when it is missing, no music is started.
        if(GameObject.Find("AudioSpeaker") != null)
        {
            GameObject gameObj = GameObject.Find("AudioSpeaker").gameObject;
            gameObj.GetComponent<MusicManager>().PlayMusic(MusicManager.MUSICLIST.SECRETS);
        }
		
		Application.targetFrameRate = 30;

        WorldGameLevelManager.InitWorldGameLevel();

        // Read from the main camera and passed to the states that take it, so it must be set
        // before they are constructed.
        m_cGameGUISystem = Camera.main.GetComponent<InGameGUISystem>();

        BalloonResources.LoadResources();
        SpriteAnimationFeedback.LoadResources();

        m_sLevelID = Application.loadedLevelName;
        
        // If two states shared a StatusID, GetGameState would always return the one added first.
        m_gsStates.Add(new StatisticIntroLevelGameState(m_cGameGUISystem));
        m_gsStates.Add(new PresentationLevelGameState());
		m_gsStates.Add(new SneakingGameState());
		m_gsStates.Add(new AllarmGameState());
		m_gsStates.Add(new ChasingGameState(m_cGameGUISystem));
		m_gsStates.Add(new EnemyHittenGameState());
        m_gsStates.Add(new OnAWallGameState());
        m_gsStates.Add(new OffAWallGameState());
		
		m_gsStates.Add(new ProtagonistDieGameState(m_cGameGUISystem));
        m_gsStates.Add(new StatisticOutroLevelGameState(m_cGameGUISystem));
        m_gsStates.Add(new OutroLevelGameState());
        m_gsStates.Add(new WarningGameState(m_cGameGUISystem));

        m_gsStates.Add(new DoorOpenGameState());
        m_gsStates.Add(new GameOverSceneGameState());
        m_gsStates.Add(new GamePauseGameState(m_cGameGUISystem));
		m_gsStates.Add (new FallGameOverSceneGameState ());
        // The current state is still null here, so no DeInitState runs. The intro state is
        // initialised before m_goProtagonist and m_goEndLevelPoint are assigned.
        ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_STATISTICINTROLEVEL), GAMEPLAYMESSAGES.GPM_NONE, null);
		
		
		
		m_goProtagonist = GameObject.Find("Protagonist");
		m_goEndLevelPoint = GameObject.Find("EndPoint");
		
		// Only logged. The periodic distance checks read both transforms, so a level needs objects
		// with these exact names.
		if(m_goProtagonist == null)
			Debug.LogError("Protagonista non inserito nel livello!");
		
		if(m_goEndLevelPoint == null)
			Debug.LogError("EndPoint non inserito nel livello");
		
		
		
		
		// Search for all coins in order to check collider enabled!
		GameObject[] aTempCoins;
		// Tagged objects are captured once here; objects spawned later are not checked.
		aTempCoins = GameObject.FindGameObjectsWithTag("coin");
		foreach(GameObject coin in aTempCoins)
		{
			m_aCoins.Add(coin);
		}
		
		// Search for all malus allarm in order to handle pickup!
		GameObject[] aTempAllarm;
		aTempAllarm = GameObject.FindGameObjectsWithTag("malus_allarm");
		foreach(GameObject malus in aTempAllarm)
		{
			m_aMalusAllarm.Add(malus);
		}

        // Search for all hiding points in order to disable them on allarm!
        GameObject[] aTempHidingPoints;
        aTempHidingPoints = GameObject.FindGameObjectsWithTag("hpoint");
        foreach (GameObject hp in aTempHidingPoints)
        {
            m_aHidingPoints.Add(hp);
        }

        // Created here so Update and OnGUI can use it after Start. It starts running only when
        // GPM_ENDLEVELPRESENTATION calls run.
        m_guiTimer = new GUITimer();


        m_cGameLevelInfo = WorldGameLevelManager.GetGameLevelInfo(m_sLevelID);

        BannerAdsManager.ShowBanner(false, false);
	}
	
	
	public void Update()
	{
        // Debug builds only: A forces an alarm and B completes the level.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.A))
		{
			SendGameplayMessage(GAMEPLAYMESSAGES.GPM_ALLARM, null);
		}
		
		// The current state updates before the distance checks, so a transition those checks
		// trigger is first updated on the next frame.
		m_gsCurrentGameState.UpdateState();
		m_guiTimer.update();

        // Throttled to once per 0.2 s. For example, at Time.time 1.05 with the next time at 1.0,
        // the checks run and the next time becomes 1.25.
        if (this.m_bIsGameStarted && Time.time > this.m_fFixedCheckNextTime)
        {
            this.m_fFixedCheckNextTime = Time.time + this.m_fFixedCheckInterval;
            this.PerformFixedCheckControls();
        }

		if(this.m_bIsGameStarted && Debug.isDebugBuild && Input.GetKey(KeyCode.B))
		{
			this.m_bIsGameStarted = false;
			SendGameplayMessage(GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED, null);
		}
	}

    private void PerformFixedCheckControls()
	{
		// Alarm pickups are tested first, so an alarm found here changes m_enCurrentState before
		// the end-point test in the same pass.
		this.CheckForMalusAllarmTaken();
		this.CheckForCoinsTaken();
		this.PerformLevelEnded();
	}

	private void CheckForCoinsTaken()
	{
        foreach (GameObject coin in this.m_aCoins)
		{			
			// Compares squared distance to avoid a square root: 5.0 means within about 2.24 units.
			float fDistance = (coin.transform.position - this.m_goProtagonist.transform.position).sqrMagnitude;
			
			// CanTake stops a coin from being counted twice; taken coins stay in the list and are
			// tested on every pass. Only m_iRupeeTaken changes here; no GPM_RUPIETAKEN message is
			// sent.
			if(fDistance < 5.0f && coin.GetComponent<TakeableObjectAnimation>().CanTake())
			{
				coin.GetComponent<TakeableObjectAnimation>().Taken();
               

                m_iRupeeTaken++;
            
            }
		}
	}
	
	private void CheckForMalusAllarmTaken()
	{
		// Alarm pickups fire only while the base phase is sneaking. Once an alarm sets
		// m_enCurrentState to GMS_ALLARM, later passes skip the loop.
		if(m_enCurrentState == GAMEPLAYSTATUS.GMS_SNEAKING)
		{
			foreach (GameObject malus in this.m_aMalusAllarm)
			{			
				float fDistance = (malus.transform.position - this.m_goProtagonist.transform.position).sqrMagnitude;
				
				// A squared threshold of 3.0 is about 1.73 units. The object is deactivated but
				// stays in the list.
				if(fDistance < 3.0f)
				{
					malus.SetActive(false);
					// l'allarme porta il nome di chi lo dà, come quello dei nemici: chi lo riceve lo legge
					StateArgment aMalus = new StateArgment();
					aMalus.AddArgment(malus.name);
					this.SendGameplayMessage(GAMEPLAYMESSAGES.GPM_ALLARM, aMalus);
				}
			}
		}
	}
	
	public void OnGUI()
	{

        // Runs on every GUI event and refreshes the timer label before the current state draws.
        m_cGameGUISystem.UpdateTimerLabel(m_guiTimer.getTime());

		m_gsCurrentGameState.UpdateGUIState();

	}
	
	public void SendGameplayMessage(GAMEPLAYMESSAGES iMessage,StateArgment iArgment = null)
	{
		// The pause filter runs before logging, so blocked messages leave no trace.
		// OnPauseButtonClick depends on this when it sets and clears m_bPaused.
		if (m_bPaused && iMessage != GAMEPLAYMESSAGES.GPM_GAMEPAUSE_OFF) return;
		Utils.Log("ChangeState Request: " + iMessage);

		// Messages with no case, such as GPM_NONE, GPM_PLAYERONAWALLENDED and GPM_PLAYERHITTENEND,
		// change no state and reach no observer.
		switch(iMessage)
		{
			case GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
                // The clocks start only when the presentation ends, so the intro screens are not
                // timed.
                m_tcmCountManager.Start();
				this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_SNEAKING), iMessage, null);
				m_enCurrentState = GAMEPLAYSTATUS.GMS_SNEAKING;
				m_guiTimer.run();
				break;
			case GAMEPLAYMESSAGES.GPM_ALLARM:
                MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.ALLARMGUARD);

				// Any alarm ends the stealth run; nothing here sets m_bStillStealth back to true.
				m_bStillStealth = false;
				this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_ALLARM), iMessage, iArgment);
				m_enCurrentState = GAMEPLAYSTATUS.GMS_ALLARM;

                // Disable all the hiding points in order to not hide when enemy go chasing!
                if (m_aHidingPoints.Count > 0)
                {
                    // Hiding-point colliders stay off for the rest of the level; nothing here
                    // re-enables them.
                    foreach (GameObject hp in this.m_aHidingPoints)
                    {
                        hp.GetComponent<BoxCollider>().enabled = false;
                    }
                }
				break;
			case GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
                MusicManager.PlayStaticSound(MusicManager.SOUNDEFFECTLIST.HEARSOMETHING);

				// The first sound saves the base phase in m_enStealthStatus and enters warning.
				// Later sounds re-initialise the warning state with the new argument. Example:
				// sneaking, hear, hear, then GPM_WARNINGENDED saves SNEAKING, enters WARNING
				// twice, and restores SNEAKING.
				if(m_enCurrentState != GAMEPLAYSTATUS.GMS_WARNING)
				{
					this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_WARNING), iMessage, iArgment);
					m_enStealthStatus = m_enCurrentState;
					m_enCurrentState = GAMEPLAYSTATUS.GMS_WARNING;
				}
				else
				{
					this.ChangeState(GetGameState(m_enCurrentState), iMessage, iArgment);
				}
				break;
			case GAMEPLAYMESSAGES.GPM_WARNINGENDED:
				this.ChangeState(GetGameState(m_enStealthStatus), iMessage, iArgment);
				m_enCurrentState = m_enStealthStatus;
				break;
			case GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
				this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_CHASING), iMessage, iArgment);
				m_enCurrentState = GAMEPLAYSTATUS.GMS_CHASING;
				break;
			case GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYER:
                
                
                // With iChangeState false the target is never entered. The current state gets
                // DeInitState but stays current, and observers receive its StatusID. The same
                // applies to the rupee and power-up cases below.
                this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, iArgment,false);
				
				break;
			case GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYEROVER:
				this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, iArgment,false);
				break;
			case GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
				// The kill is counted before the transition, so observers of GPM_PLAYERHITENEMY
				// already see the new EnemiesKilled.
				m_iEnemiesKilled++;
				this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_ENEMYHITTEN), iMessage, iArgment);
                break;
            case GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHED:
            case GAMEPLAYMESSAGES.GPM_PATROLINGPOINTREACHEDLEAVE:
				// Re-targeting m_enCurrentState re-initialises the base phase with the new
				// argument, or returns to it from an overlay; m_enCurrentState itself is
				// unchanged.
				this.ChangeState(this.GetGameState(m_enCurrentState), iMessage, iArgment);
				break;
			case GAMEPLAYMESSAGES.GPM_ENEMYHITTENEND:
				this.ChangeState(GetGameState(m_enCurrentState), iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_PLAYERONAWALL:
				this.ChangeState(GetGameState(GAMEPLAYSTATUS.GMS_ONAWALL), iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_PLAYEROUTAWALL:
				this.ChangeState(GetGameState(GAMEPLAYSTATUS.GMS_OFFAWALL), iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_PLAYEROUTAWALLENDED:
				this.ChangeState(GetGameState(m_enCurrentState), iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
                // The timer stops before the death scene, so the time freezes at the hit.
                m_guiTimer.stop();
                m_guiTimer.Show = false;
                this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_GAMEOVERSCENE), iMessage, iArgment);
				break;
			case GAMEPLAYMESSAGES.GPM_PLAYER_FALL:
				m_guiTimer.stop();
				this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_FALLGAMEOVERSCENE),iMessage, iArgment);
				break;
			case GAMEPLAYMESSAGES.GPM_GAMEOVERSCENEENDED:
				// Death takes two steps: the game-over scene plays first, and only its end message
				// leads to the player-dead state.
				this.ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_PLAYERDEAD), iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_ON:
				this.ChangeState(this.GetGameState(m_enCurrentState), iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_OFF:
				this.ChangeState(this.GetGameState(m_enCurrentState), iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:	
                m_guiTimer.Show = false;
                m_guiTimer.stop();
                // Runs before the outro is entered, so m_fTimePassed already holds the stopped
                // timer value when the outro begins.
                this.PerformLevelCompleted();
                
                this.ChangeState(GetGameState(GAMEPLAYSTATUS.GMS_OUTROLEVEL), iMessage, iArgment);
				break;
			case GAMEPLAYMESSAGES.GPM_ENDSTATISTICINTROLEVEL:
				// Intro flow: statistics, then presentation, whose end message starts sneaking.
				this.ChangeState(GetGameState(GAMEPLAYSTATUS.GMS_PRESENTATIONLEVEL),iMessage, null);
				break;
			case GAMEPLAYMESSAGES.GPM_OUTROLEVELENDED:
                this.ChangeState(GetGameState(GAMEPLAYSTATUS.GMS_STATISTICOUTROLEVEL), iMessage, iArgment);
				break;
			case GAMEPLAYMESSAGES.GPM_RUPIETAKEN:
					this.ChangeState(GetGameState(m_enStealthStatus), iMessage, iArgment,false);
				break;
			case GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN:
            case GAMEPLAYMESSAGES.GPM_POWERUPABOUTTOEND:
				this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, iArgment,false);
				break;
			case GAMEPLAYMESSAGES.GPM_POWERUPSPEEDEND:
				this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, null,false);
				break;
			case GAMEPLAYMESSAGES.GPM_POWERUPSILENCETAKEN:
				this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, iArgment,false);
				break;
			case GAMEPLAYMESSAGES.GPM_POWERUPSILENCEEND:
				this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, null,false);
				break;
			case GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYTAKEN:
				this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, iArgment,false);
				break;
			case GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYEND:
				this.ChangeState(this.GetGameState(m_enStealthStatus), iMessage, null,false);
				break;
            case GAMEPLAYMESSAGES.GPM_ACTIONBUTTONPRESSED_OPENDOOR:
                ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_OPENDOORPRESENTATION), iMessage, iArgment);
                break;
            case GAMEPLAYMESSAGES.GPM_OPENDOORPRESENTATIONOVER:
                ChangeState(this.GetGameState(m_enCurrentState), iMessage, null);
                break;
            case GAMEPLAYMESSAGES.GPM_GAMEPAUSE_ON:
                // Pause leaves m_enCurrentState unchanged, so GPM_GAMEPAUSE_OFF returns to the
                // base phase.
                ChangeState(this.GetGameState(GAMEPLAYSTATUS.GMS_GAMEPAUSE), iMessage, null);
                break;
            case GAMEPLAYMESSAGES.GPM_GAMEPAUSE_OFF:
                ChangeState(this.GetGameState(m_enCurrentState), iMessage, null);
                break;
            case GAMEPLAYMESSAGES.GPM_PLAYER_ON_SPIKE:
                this.ChangeState(GetGameState(m_enCurrentState), iMessage, iArgment);
                break;

            case GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
            case GAMEPLAYMESSAGES.GPM_AXEHITPLAYER:
            case GAMEPLAYMESSAGES.GPM_SPIKEBOMBHITPLAYER:
                m_guiTimer.stop();
                // Spike, axe and spike-bomb hits share the fall game-over scene. Unlike an enemy
                // hit, they leave the timer visible.
                ChangeState(GetGameState(GAMEPLAYSTATUS.GMS_FALLGAMEOVERSCENE), iMessage, iArgment);
                break;
            case GAMEPLAYMESSAGES.GPM_PLAYER_ON_PUDDLE:
            case GAMEPLAYMESSAGES.GPM_PLAYER_OFF_PUDDLE:
                this.ChangeState(this.GetGameState(m_enCurrentState), iMessage, null);
                break;
            case GAMEPLAYMESSAGES.GPM_ENEMYSLEEP_ON:
            case GAMEPLAYMESSAGES.GPM_ENEMYSLEEP_OFF:
            case GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS:
            case GAMEPLAYMESSAGES.GPM_ENEMYREACHEDSUSPECTEDPOS_END:
            case GAMEPLAYMESSAGES.GPM_SUSPECTENDED:
            case GAMEPLAYMESSAGES.GPM_ENEMYDEADANIMATION_END:
                ChangeState(GetGameState(m_enCurrentState), iMessage, iArgment);
                break;
		}
	}
    private void PerformLevelCompleted()
    {
        m_tcmCountManager.Stop();
        // Captures the elapsed timer value; called only from the GPM_LEVELCOMPLETED case.
        m_fTimePassed = m_guiTimer.GetTimePassed();
    }
	
	private IGameState GetGameState(GAMEPLAYSTATUS gsGameStateID)
	{
		// Linear search that returns the first state with the requested StatusID, or null if none
		// was added in Start. ChangeState calls InitState on the result when iChangeState is true,
		// so every status targeted that way needs a registered state.
		foreach(IGameState gs in m_gsStates)
		{
			if(gs.StatusID == gsGameStateID)
			{
				return gs;
			}
		}
		return null;
	}
	
	private void ChangeState(IGameState iTo, GAMEPLAYMESSAGES iGameplayMessage, StateArgment iArgmentsToState, bool iChangeState = true)
	{

        // An alarm arriving during the door presentation is dropped entirely: no DeInitState, no
        // switch and no notification. The GPM_ALLARM case still sets m_enCurrentState to
        // GMS_ALLARM and disables the hiding points.
        if (m_gsCurrentGameState != null && m_gsCurrentGameState.StatusID == GAMEPLAYSTATUS.GMS_OPENDOORPRESENTATION
            && iGameplayMessage == GAMEPLAYMESSAGES.GPM_ALLARM)
        {

        }
        else
        {
            if (m_gsCurrentGameState != null)
            {
                // The old state is de-initialised before the new one is initialised, even when
                // iChangeState is false.
                m_gsCurrentGameState.DeInitState();
            }
            if (iChangeState)
            {
                this.m_gsCurrentGameState = iTo;
                iTo.InitState(iArgmentsToState);
            }

            // Observers are notified after the switch, so they receive the new state's StatusID.
            this.SendChangeStateToRegisteredClass(iGameplayMessage, iArgmentsToState);
        }

	}

    public void Register(ISubjectObserver iIObserver)
	{
		this.m_aObservers.Add(iIObserver);
	}
	
	
	public void UnRegister(ISubjectObserver iIObserver)
	{
		// Removes only the first matching entry.
		this.m_aObservers.Remove(iIObserver);
	}
	
	private void SendChangeStateToRegisteredClass(GAMEPLAYMESSAGES iGameplayMessage, StateArgment iArgments)
	{
		// Registering or unregistering from inside SendStateMessage would modify the ArrayList
		// mid-enumeration and throw InvalidOperationException.
		foreach(ISubjectObserver observer in this.m_aObservers)
		{
			observer.SendStateMessage(iGameplayMessage,m_gsCurrentGameState.StatusID,iArgments);
		}
	}
	
	private void PerformLevelEnded()
	{
		// A squared threshold of 5 means within about 2.24 units of the end point.
		if((m_goProtagonist.transform.position - m_goEndLevelPoint.transform.position).sqrMagnitude < 5)
		{
			// Cleared before sending, so Update stops the periodic checks and the message goes out
			// once.
			m_bIsGameStarted = false;
			SendGameplayMessage	(GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED, null);
		}
	}

    public void OnPauseButtonClick()
    {
        // Pause toggles only while the timer is running.
        if (m_guiTimer.IsRunning)
        {
            if (this.m_bPaused)
            {
                // Order matters: GPM_GAMEPAUSE_OFF is sent while m_bPaused is still true, which
                // the filter allows. GPM_GAMEPAUSE_ON is sent before m_bPaused is set, because the
                // filter would otherwise drop it.
                this.SendGameplayMessage(GAMEPLAYMESSAGES.GPM_GAMEPAUSE_OFF, null);
                this.m_bPaused = false;
            }
            else
            {
                this.SendGameplayMessage(GAMEPLAYMESSAGES.GPM_GAMEPAUSE_ON, null);
                this.m_bPaused = true;
            }
        }
    }
    public void OnReplayLevelClick()
    {
        Time.timeScale = 1.0f;
        // Reloads the current scene directly. The other buttons set
        // GUILoadingBehaviour.SceneToLoad and go through the loading scene.
        Application.LoadLevel(Application.loadedLevelName);
    }
    public void OnBackToMainMenuClick()
    {
        Time.timeScale = 1.0f;
        GUILoadingBehaviour.SceneToLoad = "LevelSelectionScreen";
        GUILoadingBehaviour.ShowFullScreenBanner = false;
        Application.LoadLevel("loading_screen");
    }
    public void OnGoToShopClick()
    {
        Time.timeScale = 1.0f;
        GUILoadingBehaviour.SceneToLoad = "ShopGameScreen";
        GUILoadingBehaviour.ShowFullScreenBanner = false;
        Application.LoadLevel("loading_screen"); 
    }
}
