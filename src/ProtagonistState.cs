/*
 * Drives the hero's behaviour state from two inputs: player action requests through
 * SendProtagonistStateMessage and game-wide messages through the overridden SendStateMessage. Both
 * write m_enCurrentState and the m_bCanChangeState lock. Update then acts on that state each
 * frame: it fires the delayed attack message, raycasts for traps every half second, cross-fades
 * the matching animation clip and blinks the power-up shader while an ending is pending. Outgoing
 * events go to the GameplayStatus on the "Level" object. Awake must run before Start, because
 * Start reads m_goProtagonist, which Awake looks up.
 */
using UnityEngine;

public class ProtagonistState : ISubjectObserver {

    public enum PROTAGONIST_STATE {PS_STAY, PS_WALK, PS_RUN, PS_SNEAK, PS_ATTACK, PS_ALLARM, PS_DEAD, PS_SCREAM, PS_HITTEN, PS_ONAWALL, PS_LEVELEND, PS_FEAR};
    public enum ACTIONTYPE {AT_RUN, AT_WALK, AT_SNEAK, AT_STAY, AT_ATTACK, AT_ALLARM, AT_ONAWALL, AT_OUTAWALL};
    public enum MESSAGE_TYPE {MT_ACTIONBUTTONPRESSED, MT_HIDEONAWALL, MT_HIDEOUTAWALL, MT_POWERUPSPEEDTAKEN, MT_POWERUPSPEEDEND};

    /// <summary>
    /// Seconds from a GPM_ATTACKFROMPLAYER arriving to PerformAnimation sending
    /// GPM_ATTACKFROMPLAYEROVER.
    /// </summary>
    private float m_fAttackTimeDuration = 0.15f;
    /// <summary>
    /// Absolute Time.time at which the attack-over message is due; it is pushed 999 seconds ahead
    /// to mean that no message is pending.
    /// </summary>
    private float m_fAnimationTime = 999.0f;
    /// <summary>
    /// Delay from the attack press to GPM_ATTACKFROMPLAYER: with a press at t = 10, the message
    /// goes out on the first Update after t = 10.6.
    /// </summary>
    private float m_fPreAttackWait = 0.6f;
    private float m_fPreAttackCurrent;

    /// <summary>
    /// Seconds during which the death clip keeps being cross-faded before PerformAnimation stops
    /// reissuing it.
    /// </summary>
    private float m_fDeadAnimationTime = 0.4f;
    private float m_fDeadAnimationCurrent;

    private PROTAGONIST_STATE m_enCurrentState = PROTAGONIST_STATE.PS_SNEAK;

    /// <summary>
    /// Once true, it blocks action requests, trap checks and the attack timer; nothing in this
    /// class sets it back to false.
    /// </summary>
    private bool m_bIsPlayerDead = false;

    private bool m_bIsAttacking = false;

    /// <summary>
    /// Blink state for a power-up ending: m_fPowerUpEndingAnInt is the current toggle interval and
    /// shrinks by 5% per toggle, m_fPowerUpEndingAnIntOr keeps its starting value for resets, and
    /// m_fPowerUpEndingAnChange is the Time.time of the next toggle.
    /// </summary>
    private bool m_bPerformPowerUpEnding = false;
    private float m_fPowerUpEndingAnInt = 0.2f;
    private float m_fPowerUpEndingAnIntOr = 0.2f;
    private float m_fPowerUpEndingAnChange;

    /// <summary>
    /// Tracks which half of the blink is showing; true means the plain shader is on, and the next
    /// toggle restores the power-up look.
    /// </summary>
    private bool m_bNormalMaterial = false;

    private Material m_mCurrentMaterial;

    /// <summary>
    /// Run speed multiplier that compounds with each speed power-up, so two 50% pickups give 1.0,
    /// then 1.5, then 2.25.
    /// </summary>
    private float m_fSpeed = 1.0f;
    private float m_fAnSpeed = 1.0f;

    private Color m_cColorPowerUp;

    /// <summary>
    /// Power-up whose look the blink restores, taken from the last TAKEN message.
    /// </summary>
    private GameplayStatus.GAMEPLAYMESSAGES m_cPowerUpTaken;

    /// <summary>
    /// While false, SendProtagonistStateMessage ignores every request; attacks, alarms, screams and
    /// door openings set it false, and their matching end messages set it true again.
    /// </summary>
    private bool m_bCanChangeState;
    public ProtagonistState.PROTAGONIST_STATE CurrentState{get{return m_enCurrentState;}}
    public bool CanChangeState{get{return m_bCanChangeState;}}

	private GameObject m_goProtagonist;
    private GameObject m_goProtagonistAn;

    /// <summary>
    /// Cached run clip state, so speed power-ups can change the run playback rate.
    /// </summary>
    private AnimationState m_asRun;

    private GameplayStatus m_cGameplayStatus;
    /// <summary>
    /// Reused argument holder for outgoing trap messages: it is cleared and refilled for spikes,
    /// and puddle messages send it unchanged.
    /// </summary>
    private StateArgment m_saArgment;

    /// <summary>
    /// Time.time of the next trap raycast, so CheckForTrap runs at most once every
    /// m_fFixedCheckInterval seconds.
    /// </summary>
    private float m_fFixedCheckNextTime;
    private float m_fFixedCheckInterval = 0.5f;
    private bool m_bStopDeadAnimation = false;

    /// <summary>
    /// Stays false until GPM_ENDLEVELPRESENTATION and is cleared again during door openings and
    /// after level completion; while it is false, no clip is cross-faded.
    /// </summary>
    private bool m_bCanPerformAnimation;
    /// <summary>
    /// Latches that keep a spike or puddle message from being sent on every check while the hero
    /// stays on it.
    /// </summary>
    private bool m_bSpikeAlreadySetted = false;
    private bool m_bPuddleAlreadySetted = false;
    private RaycastHit m_rhRaycastHit;

    /// <summary>
    /// Track which looping clip is playing, so a repeated request does not restart it; at most one
    /// of them is true at a time.
    /// </summary>
    private bool m_bRunSoundPlay = false;
    private bool m_bSneakSoundPlay = false;
    private bool m_bAttackSoundPlay = false;

    /// <summary>
    /// Clips picked by index in SendProtagonistStateMessage: 0 for sneak, 1 for run and 2 for
    /// attack, so at least three entries are needed.
    /// </summary>
    public AudioClip[] m_aAudioSources;

	// Use this for initialization
	public void Start () {
        m_saArgment = new StateArgment();

        // Both controls stay disabled until GPM_ENDLEVELPRESENTATION or another unlocking message
        // enables them.
        m_goProtagonist.GetComponent<AnalogControl>().InitAnalogControl();

        m_goProtagonist.GetComponent<AnalogControl>().enabled = false;
        m_goProtagonist.GetComponent<ProtagonistControl>().enabled = false;

        m_goProtagonistAn = this.transform.Find("PALADINO").gameObject;

        // Needs a clip named "run" on the PALADINO Animation; if there is none, m_asRun stays null
        // and the speed power-up cases that set its speed will throw.
        foreach(AnimationState x in m_goProtagonistAn.GetComponent<Animation>())
            if(x.name == "run")
            {
                m_asRun = x;
                break;
            }

        // The second material of the "paladino" renderer is the one whose shader is swapped for
        // the power-up glow and the blinking.
        m_mCurrentMaterial = m_goProtagonist.transform.Find("PALADINO").transform.Find("paladino").renderer.materials[1];

        // Keeps the starting blink interval so the end messages can undo the shrinking.
        m_fPowerUpEndingAnIntOr = m_fPowerUpEndingAnInt;
	}

    public void Awake()
    {
        // Register runs before the lookups below, and Start depends on the m_goProtagonist found
        // here.
        Register();
        m_goProtagonist = GameObject.Find("Protagonist");
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();
    }
	
	// Update is called once per frame
	public void Update () {
        // This runs every frame and keeps the volumes set in SendProtagonistStateMessage: 0.1 while
        // the sneak clip plays, the full volume otherwise.
        if (StaticGameSettings.FxOn)
            this.GetComponent<AudioSource>().volume = m_bSneakSoundPlay ? 0.1f : StaticGameSettings.MaxVolume;
        else
            this.GetComponent<AudioSource>().volume = 0;

        if(!m_bIsPlayerDead)
        {
            // Delayed attack: GPM_ATTACKFROMPLAYER is sent once m_fPreAttackWait has passed since
            // the press, and the flag is then cleared so it is sent only once.
            if(m_bIsAttacking)
            {
                if(Time.time > m_fPreAttackCurrent)
                {
                    m_bIsAttacking = false;
                    m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYER);
                }
            }

            if(Time.time > m_fFixedCheckNextTime)
            {
                m_fFixedCheckNextTime = Time.time + m_fFixedCheckInterval;
                CheckForTrap();
            }
        }

        if(m_bCanPerformAnimation)
            PerformAnimation();

        // Each toggle swaps between the plain shader and the power-up look, and the interval
        // shrinks by 5%: 0.2, 0.19, 0.1805 seconds and so on. The blinking therefore speeds up
        // until an END message stops it.
        if(m_bPerformPowerUpEnding)
        {
            if(Time.time > m_fPowerUpEndingAnChange)
            {
                m_fPowerUpEndingAnChange = Time.time + m_fPowerUpEndingAnInt;
                m_fPowerUpEndingAnInt = m_fPowerUpEndingAnInt*0.95f;

                if(m_bNormalMaterial)
                {
                    m_bNormalMaterial = !m_bNormalMaterial;
                    
                    // Speed and silence share the outline shader and differ only in the stored
                    // colour.
                    switch(m_cPowerUpTaken)
                    {
                        case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN:
                        case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCETAKEN:
                            m_mCurrentMaterial.shader = Shader.Find("Outlined/Diffuse");
                            m_mCurrentMaterial.SetColor("_OutlineColor", m_cColorPowerUp);
                            break;
                        case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYTAKEN:
                            m_mCurrentMaterial.shader = Shader.Find("Unlit/Transparent");
                            break;
                    }
                }
                else
                {
                    m_bNormalMaterial = !m_bNormalMaterial;
                    m_mCurrentMaterial.shader = Shader.Find("Reflective/Specular");
                }

            }
        }

	}

    /// <summary>
    /// Casts a ray straight down from the box collider's centre and reacts to the tag of the first
    /// collider hit; if nothing is hit, both latches keep their values.
    /// </summary>
    private void CheckForTrap()
    {
        if(Physics.Raycast(GetComponent<BoxCollider>().bounds.center, -transform.up, out m_rhRaycastHit))
        {
            // The fall message is sent on every check over a fall plane, and the spike latch is
            // cleared.
            if(m_rhRaycastHit.collider.tag == "fallplane")
            {
                m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_FALL);
                m_bSpikeAlreadySetted = false;
            }
            else if(m_rhRaycastHit.collider.tag == "spiketrap" && !m_bSpikeAlreadySetted)
            {
                // The spike message carries the trap object's name as its only argument. While the
                // ray keeps hitting a spike, the latched check falls through to the final branch,
                // which leaves the latch set, so the message goes out once per stay.
                m_bSpikeAlreadySetted = true;
                m_saArgment.Argments.Clear();
                m_saArgment.AddArgment(m_rhRaycastHit.collider.name);
                m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_ON_SPIKE, m_saArgment);
            }
            else if(m_rhRaycastHit.collider.tag == "puddle")
            {
                // Enter is sent once, and the matching exit is sent only when a later hit has none
                // of the handled tags.
                if(!m_bPuddleAlreadySetted)
                {
                    m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_ON_PUDDLE, m_saArgment);
                    m_bPuddleAlreadySetted = true;
                }
            }
            else
            {
                if(m_rhRaycastHit.collider.tag != "spiketrap")
                m_bSpikeAlreadySetted = false;
                
                if(m_bPuddleAlreadySetted)
                {
                    m_bPuddleAlreadySetted = false;
                    m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_OFF_PUDDLE, m_saArgment);
                }
            }
        }
    }

    /// <summary>
    /// Cross-fades the clip for the current state every frame. PS_ALLARM, PS_FEAR and PS_SCREAM all
    /// use "fear", and states with no case (LEVELEND, HITTEN, ONAWALL) leave the last clip playing.
    /// </summary>
    private void PerformAnimation()
    {
        switch(CurrentState)
        {
            case PROTAGONIST_STATE.PS_RUN:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("run");
                break;
            case PROTAGONIST_STATE.PS_SNEAK:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("sneak");
                break;
            case PROTAGONIST_STATE.PS_WALK:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("walk");
                break;
            case PROTAGONIST_STATE.PS_STAY:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_statico");
                break;
            case PROTAGONIST_STATE.PS_ALLARM:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("fear");
                break;
            case PROTAGONIST_STATE.PS_FEAR:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("fear");
                break;
            case PROTAGONIST_STATE.PS_SCREAM:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("fear");
                break;
            case PROTAGONIST_STATE.PS_ATTACK:
                m_goProtagonistAn.GetComponent<Animation>().CrossFade("attack");
                // Sends the attack-over message once the deadline passes, then moves the deadline
                // 999 seconds ahead so it is sent only once per attack.
                if(Time.time > m_fAnimationTime)
                {
                    m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYEROVER);
                    m_fAnimationTime = Time.time+999.0f;
                }
                break;
            case PROTAGONIST_STATE.PS_DEAD:
                // Audio is stopped on every dead frame; the death clip is cross-faded only until
                // m_fDeadAnimationCurrent, 0.4 seconds after death, and is no longer reissued
                // after that.
                GetComponent<AudioSource>().Stop();
                
                if(!m_bStopDeadAnimation)
                    m_goProtagonistAn.GetComponent<Animation>().CrossFade("idle_morte");
                
                if(Time.time > m_fDeadAnimationCurrent)
                    m_bStopDeadAnimation = true;

                break;
        }
    }

    /// <summary>
    /// Handles player action requests, ignoring them entirely while the lock is set or the player
    /// is dead; only MT_ACTIONBUTTONPRESSED is acted on. Walking changes no sound, so whichever
    /// clip was playing continues.
    /// </summary>
    public void SendProtagonistStateMessage(ProtagonistState.MESSAGE_TYPE iType, ProtagonistState.ACTIONTYPE iAction)
    {
        if(m_bCanChangeState && !m_bIsPlayerDead)
        {
            switch(iType)
            {
                case ProtagonistState.MESSAGE_TYPE.MT_ACTIONBUTTONPRESSED:
                    if(iAction == ACTIONTYPE.AT_RUN)
                    {
                        if(!m_bRunSoundPlay)
                        {
                            m_bRunSoundPlay = true;
                            GetComponent<AudioSource>().clip = m_aAudioSources[1];
                            GetComponent<AudioSource>().Play();
                            m_bSneakSoundPlay = false;
                            m_bAttackSoundPlay = false;

                            GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
                        }
                        m_enCurrentState = PROTAGONIST_STATE.PS_RUN;
                    }
                    else if(iAction == ACTIONTYPE.AT_SNEAK)
                    {
                        if(!m_bSneakSoundPlay)
                        {
                            m_bSneakSoundPlay = true;
                            GetComponent<AudioSource>().clip = m_aAudioSources[0];
                            GetComponent<AudioSource>().Play();

                            GetComponent<AudioSource>().volume = 0.1f;

                            m_bRunSoundPlay = false;
                            m_bAttackSoundPlay = false;
                        }
                        m_enCurrentState = PROTAGONIST_STATE.PS_SNEAK;
                    }
                    else if(iAction == ACTIONTYPE.AT_WALK)
                        m_enCurrentState = PROTAGONIST_STATE.PS_WALK;
                    else if(iAction == ACTIONTYPE.AT_STAY)
                    {
                        // Stay clears all sound flags, so the next run, sneak or attack request
                        // restarts its clip.
                        m_bRunSoundPlay = false;
                        m_bSneakSoundPlay = false;
                        m_bAttackSoundPlay = false;

                        GetComponent<AudioSource>().Stop();
                        m_enCurrentState = PROTAGONIST_STATE.PS_STAY;
                    }
                    else if(iAction == ACTIONTYPE.AT_ATTACK)
                    {
                        if(!m_bAttackSoundPlay)
                        {
                            m_bAttackSoundPlay = true;
                            GetComponent<AudioSource>().clip = m_aAudioSources[2];
                            GetComponent<AudioSource>().Play();

                            GetComponent<AudioSource>().volume = StaticGameSettings.MaxVolume;
                            m_bRunSoundPlay = false;
                            m_bSneakSoundPlay = false;
                        }

                        // Attack locks state changes and arms the delayed GPM_ATTACKFROMPLAYER in
                        // Update; GPM_ATTACKFROMPLAYEROVER or GPM_PLAYERHITENEMY releases the
                        // lock.
                        m_fPreAttackCurrent = Time.time + m_fPreAttackWait;
                        m_bIsAttacking = true;
                        
                        m_enCurrentState = PROTAGONIST_STATE.PS_ATTACK;
                        m_bCanChangeState = false;
                    }
                    else if(iAction == ACTIONTYPE.AT_ALLARM)
                    {
                        // Alarm locks state changes until GPM_ENDALLARMPRESENTATION releases them.
                        m_enCurrentState = PROTAGONIST_STATE.PS_ALLARM;
                        m_bCanChangeState = false;
                        m_fAnimationTime = Time.time + m_fAttackTimeDuration;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Game-wide messages are applied whatever the lock or the death flag says, so each case sets
    /// the state, the lock and the control components itself.
    /// </summary>
    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments) 
    {
        switch(iGameplayMessage)
        {
            // Opens the short attack window; PerformAnimation sends GPM_ATTACKFROMPLAYEROVER 0.15
            // seconds later, and the next case handles it.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYER:
                m_bCanChangeState = false;
                m_fAnimationTime = Time.time + m_fAttackTimeDuration;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ATTACKFROMPLAYEROVER:
                m_enCurrentState = PROTAGONIST_STATE.PS_SNEAK;
                m_bCanChangeState = true;
                break;
            // Enables movement and animation for the first time, then syncs ProtagonistControl's
            // position to the hero's position.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
                m_goProtagonist.GetComponent<AnalogControl>().enabled = true;
                m_goProtagonist.GetComponent<ProtagonistControl>().enabled = true;

                m_bCanPerformAnimation = true;
                m_bCanChangeState = true;
                m_enCurrentState = PROTAGONIST_STATE.PS_SNEAK;
                m_goProtagonist.GetComponent<ProtagonistControl>().CurrentPosition = transform.position;
                break;
            // The alarm also hides and disables attacking, and no case in this switch turns either
            // back on.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
                m_enCurrentState = PROTAGONIST_STATE.PS_ALLARM;
                m_bCanChangeState = false;
                m_goProtagonist.GetComponent<ProtagonistControl>().CanAttack = false;
                m_goProtagonist.GetComponent<AnalogControl>().IsDrawAttackButton = false;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_ON:
                m_enCurrentState = PROTAGONIST_STATE.PS_FEAR;
                m_bCanChangeState = false;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYSCREAM_OFF:
                m_enCurrentState = PROTAGONIST_STATE.PS_STAY;
                m_bCanChangeState = true;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDALLARMPRESENTATION:
                m_enCurrentState = PROTAGONIST_STATE.PS_SNEAK;
                m_bCanChangeState = true;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_GAMEPAUSE_ON:
                GetComponent<AudioSource>().Stop();
                break;
            // On any fatal hit the state becomes PS_DEAD and input is disabled. The lock is
            // released, but m_bIsPlayerDead now blocks every action request and trap check.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_FALL:
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEHITPLAYER:
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_SPIKEBOMBHITPLAYER:
                m_enCurrentState = PROTAGONIST_STATE.PS_DEAD;
                m_bCanChangeState = true;

                m_goProtagonist.GetComponent<AnalogControl>().enabled = false;
                m_goProtagonist.GetComponent<ProtagonistControl>().enabled = false;

                m_bIsPlayerDead = true;

                m_fDeadAnimationCurrent = Time.time + m_fDeadAnimationTime;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
                m_enCurrentState = PROTAGONIST_STATE.PS_LEVELEND;

                m_goProtagonist.GetComponent<AnalogControl>().enabled = false;
                m_goProtagonist.GetComponent<ProtagonistControl>().enabled = false;
                m_bCanChangeState = false;
                m_bCanPerformAnimation = false;
                GetComponent<AudioSource>().Stop();
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_HEARSOMETHING:
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_WARNINGENDED:
                m_goProtagonist.GetComponent<AnalogControl>().enabled = true;
                m_goProtagonist.GetComponent<ProtagonistControl>().enabled = true;
                m_bCanChangeState = true;
                m_bCanPerformAnimation = true;
                m_enCurrentState = PROTAGONIST_STATE.PS_STAY;
                break;
            // A door opening freezes input and animation until GPM_OPENDOORPRESENTATIONOVER.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ACTIONBUTTONPRESSED_OPENDOOR:
                m_goProtagonist.GetComponent<AnalogControl>().enabled = false;
                m_goProtagonist.GetComponent<ProtagonistControl>().enabled = false;
                m_bCanChangeState = false;
                m_bCanPerformAnimation = false;
                m_enCurrentState = PROTAGONIST_STATE.PS_STAY;

                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_OPENDOORPRESENTATIONOVER:
                m_goProtagonist.GetComponent<AnalogControl>().enabled = true;
                m_goProtagonist.GetComponent<ProtagonistControl>().enabled = true;
                m_bCanChangeState = true;
                m_bCanPerformAnimation = true;
                m_enCurrentState = PROTAGONIST_STATE.PS_STAY;
                break;
            // Argments[1] must be a numeric string, because float.Parse throws otherwise. A value
            // of 50 turns m_fSpeed 1.0 into 1.5, and the run clip plays at that rate.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN:
                m_enCurrentState = PROTAGONIST_STATE.PS_RUN;

                m_mCurrentMaterial.shader = Shader.Find("Outlined/Diffuse");
                m_cColorPowerUp = Color.yellow;
                m_mCurrentMaterial.SetColor("_OutlineColor", Color.yellow);
                m_mCurrentMaterial.SetFloat("_Outline", 0.002f);


                m_bPerformPowerUpEnding = false;
                m_cPowerUpTaken = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDTAKEN;

                float lChangeValue = float.Parse(iPlusArgments.Argments[1] as string);

                GetComponent<ProtagonistControl>().AddSpeedPerc(lChangeValue);

                m_fSpeed += (lChangeValue/100)*m_fSpeed;
                m_fAnSpeed = m_fSpeed;
                m_asRun.speed = m_fSpeed;
                break;
            // Ending speed or silence resets the shader, the blink interval, the movement speed
            // and the run clip rate together.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSPEEDEND:
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCEEND:
                m_enCurrentState = PROTAGONIST_STATE.PS_RUN;
                m_mCurrentMaterial.shader = Shader.Find("Reflective/Specular");
                m_bPerformPowerUpEnding = false;
                m_fPowerUpEndingAnInt = m_fPowerUpEndingAnIntOr;
                GetComponent<ProtagonistControl>().SetSpeedNormal();
                m_fSpeed = 1.0f;
                m_fAnSpeed = 1.0f;
                m_asRun.speed = m_fSpeed;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCETAKEN:
                m_enCurrentState = PROTAGONIST_STATE.PS_RUN;

                m_mCurrentMaterial.shader = Shader.Find("Outlined/Diffuse");
                m_cColorPowerUp = Color.green;
                m_mCurrentMaterial.SetColor("_OutlineColor", Color.green);
                m_mCurrentMaterial.SetFloat("_Outline", 0.002f);


                m_bPerformPowerUpEnding = false;
                m_cPowerUpTaken = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPSILENCETAKEN;
                break;
            // Invisibility changes only the shader and the blink, not the state or the speed.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYTAKEN:
                m_mCurrentMaterial.shader = Shader.Find("Unlit/Transparent");
                m_bPerformPowerUpEnding = false;
                m_cPowerUpTaken = GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYTAKEN;
                break;
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYEND:
                m_mCurrentMaterial.shader = Shader.Find("Reflective/Specular");
                m_bPerformPowerUpEnding = false;
                m_fPowerUpEndingAnInt = m_fPowerUpEndingAnIntOr;
                break;
            // Cancels any pending attack-over message by pushing the deadline away, then unlocks
            // state changes.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
                m_fAnimationTime = Time.time+999.0f;
                m_enCurrentState = PROTAGONIST_STATE.PS_SNEAK;
                m_bCanChangeState = true;
                break;
            // Starts the ending blink, which toggles once m_fPowerUpEndingAnChange has passed.
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPABOUTTOEND:
                m_bPerformPowerUpEnding = true;
                break;
        }
    }
}
