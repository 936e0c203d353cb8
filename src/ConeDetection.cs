/*
 * Decides whether the protagonist is inside this enemy's field of view and raises an alarm when it
 * is, and owns a flat mesh that can draw that view as a fan. Awake locates the level's
 * GameplayStatus, the protagonist and this enemy's EnemyAIBehaviour. Start sizes the mesh buffers,
 * precomputes angles and squared lengths, then disables the component. Messages through
 * SendStateMessage turn it on or off. While it is on, Update polls every half second, and
 * distance, cone angle and line-of-sight raycasts must all pass before GPM_ALLARM is sent with
 * this object's name.
 */
using UnityEngine;


public class ConeDetection : SubjectAIObjserver 
{
    //ACCESSOR
    public GameObject Target { get{ return m_Target; } }

    public float m_ConeLenght = 5.0f;
    public float m_AngleOfView = 90.0f;
    public float m_vStartDistanceCone = 2.0f;

    public bool m_bHasStartDistance = true;

    public GameObject m_Target;

    public Material m_matVisibilityCone = null;

    private int m_iVertMax = 120;
    private int m_iTrianglesMax = 120;

    private Mesh m_mConeMesh;
    private Vector3[] m_vVertices;
    private Vector2[] m_vUV;
    private Vector3[] m_vNormals;
    private int[] m_iTriangles;

    public int m_iConeVisibilityPrecision = 3;

    public int m_iMaskLayerToSearchPlayer = -513; 

    public bool m_bOptimizeVisibilityCone = true;

    private GameObject m_goVisibilityCone;

    private float m_fSpan;

    /// <summary>
    /// Fan sweep in radians: the first ray's rotation from forward, and the running angle that
    /// advances by m_fSpan per ray.
    /// </summary>
    private float m_fStartRadians, m_fCurrentRadians;

    /// <summary>
    /// Cone length squared, so range tests compare against sqrMagnitude without a square root; the
    /// default 5 gives 25.
    /// </summary>
    private float m_fConeLenghtFixed;

    private EnemyAIBehaviour m_enAIBehaviour;

    private GameplayStatus m_cGameplayStatus;

    private StateArgment m_aArgment;

    private Ray m_rayDir = new Ray();

    void Start()
    {
        Register();
        m_goVisibilityCone = GameObject.CreatePrimitive(PrimitiveType.Plane);
        Destroy(m_goVisibilityCone.GetComponent<BoxCollider>());
        m_goVisibilityCone.name = name+"_VisConeMesh";
        //Mesh
        m_mConeMesh = new Mesh();;
        // The plane's built-in mesh is replaced by an empty one for DrawVisibilityCone2 to fill.
        m_goVisibilityCone.GetComponent<MeshFilter>().mesh = m_mConeMesh;

        // One inner and one outer vertex per ray, with precision + 1 rays, and two triangles per
        // gap between rays; precision 3 gives 8 vertices, 6 triangles and 18 indices.
        m_iVertMax = m_iConeVisibilityPrecision*2+2;
        m_iTrianglesMax = m_iConeVisibilityPrecision*2;

        m_vVertices = new Vector3[m_iVertMax];
        m_iTriangles = new int[m_iTrianglesMax*3];
        m_vNormals = new Vector3[m_iVertMax];

        m_mConeMesh.vertices = m_vVertices;
        m_mConeMesh.triangles = m_iTriangles;
        m_mConeMesh.normals = m_vNormals;

        //UV 
        m_vUV = new Vector2[m_mConeMesh.vertices.Length];
        m_mConeMesh.uv = m_vUV;
       

        m_goVisibilityCone.renderer.material = m_matVisibilityCone;




        for(int iNormalIndex = 0; iNormalIndex < m_iVertMax; ++iNormalIndex)
        {
            m_vNormals[iNormalIndex] = Vector3.up;
        }
        // With the defaults (90 degrees, precision 3), rays start at 270 degrees and step by
        // 2*90/3 = 60 degrees, giving 270, 330, 390 and 450, a 180 degree fan centred on forward.
        m_fStartRadians = (360.0f-m_AngleOfView)*Mathf.Deg2Rad;
        m_fCurrentRadians = m_fStartRadians;
        m_fSpan = m_AngleOfView/(m_iConeVisibilityPrecision);
        m_fSpan *= Mathf.Deg2Rad;

        m_fSpan *= 2;

        // This is halved after the span is computed, and IsGameObjectIntoCone doubles it again, so
        // with 90 the angle test allows 90 degrees either side of forward, matching the drawn fan.
        m_AngleOfView *= 0.5f;

        m_fConeLenghtFixed = m_ConeLenght*m_ConeLenght;


        // Built once and reused for every alarm; it identifies this enemy by name.
        m_aArgment = new StateArgment();
        m_aArgment.AddArgment(name);

        // The component stays off until GPM_ENDLEVELPRESENTATION enables it.
        enabled = false;
    }

    public void Awake()
    {
        // Runs before Start; the lookups need objects named Level and Protagonist in the scene and
        // an EnemyAIBehaviour on this object.
        m_cGameplayStatus = GameObject.Find("Level").GetComponent<GameplayStatus>();

        m_Target = GameObject.Find("Protagonist");

        m_enAIBehaviour =  GetComponent<EnemyAIBehaviour>();
    }

    private float m_fFixedCheckInterval = 0.5f;
    private float m_fFixedCheckNextTime;
    void Update()
    {
        // Throttles detection to one pass per 0.5 seconds; because the next-check time starts at
        // 0, the first enabled frame runs a pass.
        if(Time.time > m_fFixedCheckNextTime)
        {
            m_fFixedCheckNextTime = Time.time + m_fFixedCheckInterval;
            if(!GetComponent<EnemyAIBehaviour>().m_bIsSleeping)
            {
                if(m_enAIBehaviour.EnemyState != EnemyAIBehaviour.ENEMY_STATE.ES_DEAD)
                {
                    // Only calm states look for the player; any other state, such as ES_CHASING or
                    // ES_SCREAM, skips detection.
                    if(GetComponent<EnemyAIBehaviour>().EnemyState == EnemyAIBehaviour.ENEMY_STATE.ES_NORMAL ||
                       GetComponent<EnemyAIBehaviour>().EnemyState == EnemyAIBehaviour.ENEMY_STATE.ES_ENEMYSTAY ||
                       GetComponent<EnemyAIBehaviour>().EnemyState == EnemyAIBehaviour.ENEMY_STATE.ES_WALKING)
                    {
                        // The cheap range check runs first, then the angle test, then the
                        // raycasts, so the costly checks happen only near the player.
                        if(IsNearEnough())
                        {
                            if(IsGameObjectIntoCone(m_Target))
                            {
                                // When GPM_ALLARM reaches SendStateMessage, it clears the cone and
                                // stops polling until another message enables the component.
                                m_cGameplayStatus.SendGameplayMessage(GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM, m_aArgment);
                            }
                        }
                    }
                }
            }

        }
    }

    void FixedUpdate()
    {
    }

    private bool IsNearEnough()
    {
        // Squared distance under 600, so roughly 24.5 units; beyond that, the cone is not tested
        // at all.
        if((transform.position-m_Target.transform.position).sqrMagnitude < 600)
        {
            return true;
        }
        return false;
    }

    public override void SendStateMessage(GameplayStatus.GAMEPLAYMESSAGES iGameplayMessage, GameplayStatus.GAMEPLAYSTATUS iStatus, StateArgment iPlusArgments)
    {
        // Only some messages clear the mesh: a hit on the player, a player fall and level
        // completion stop polling but leave the mesh as drawn.
        switch(iGameplayMessage)
        {
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENDLEVELPRESENTATION:
            {
                enabled = true;
                break;
            }
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ALLARM:
            {
                DisableCone();
                enabled = false;
                break;
            }
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYERHITENEMY:
            {
                if(name == (iPlusArgments.Argments[0] as string))
                {
                    enabled = false;
                    DisableCone();
                }
                break;
            }
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_ENEMYHITPLAYER:
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_PLAYER_FALL:
            {
                enabled = false;
                break;
            }
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYTAKEN:
            {
                DisableCone();                
                enabled = false;
                break;
            }
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_POWERUPINVISIBILITYEND:
            {
                enabled = true;
                break;
            }
            case GameplayStatus.GAMEPLAYMESSAGES.GPM_LEVELCOMPLETED:
            {                
                enabled = false;
                break;
            }
        }
    }

    public void DisableCone()
    {
        m_mConeMesh.Clear();
    }

    private bool IsGameObjectIntoCone(GameObject i_Target)
    {
        // The enemy's position is flattened to y = 0 but the target's is not, so the target's
        // height still counts in the distance tests.
        Vector3 l_vStartPoint = transform.position;
        l_vStartPoint.y = 0;
        Vector3 l_vVectorToTarget = i_Target.transform.position - l_vStartPoint;

        // Without a start distance, a target within 1 unit counts as seen, with no angle or
        // raycast check.
        if(!m_bHasStartDistance && l_vVectorToTarget.sqrMagnitude < 1.0f)//se non ha la distanza e il player la scambio è in contatto!!!
        {
            return true;
        }

        // The target must lie between the start distance and the cone length: with the defaults 2
        // and 5, its squared distance must be strictly between 4 and 25.
        if(l_vVectorToTarget.sqrMagnitude < m_fConeLenghtFixed &&  l_vVectorToTarget.sqrMagnitude > m_vStartDistanceCone*m_vStartDistanceCone)
        {
            l_vVectorToTarget.y = 0;
            // Vector3.Angle is unsigned, so the test is symmetric to the left and right of
            // forward.
            if(Vector3.Angle(transform.forward, l_vVectorToTarget) < m_AngleOfView*2)
            {
                return CheckObstacles(i_Target);
            }
            return false;
        }
        return false;
    }


    private RaycastHit m_rcInfo = new RaycastHit();


    private bool CheckObstacles(GameObject i_Target)
    {
        // Rays go to the top corner, centre and bottom corner of the target's collider bounds; any
        // one reaching the target is enough, so a partly covered target is still seen.
        if(CheckForObstacle(transform.position,i_Target.transform.collider.bounds.max,i_Target.name,m_ConeLenght))
        {
            return true;
        }
        if(CheckForObstacle(transform.position,i_Target.transform.collider.bounds.center,i_Target.name,m_ConeLenght))
        {
            return true;
        }
        if(CheckForObstacle(transform.position,i_Target.transform.collider.bounds.min,i_Target.name,m_ConeLenght))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the for obstacle and return if there is an obstacle in the starting point(vStartPoint)
    /// and the ending point(iTargetPoint) with lenght (iLenght)
    /// </summary>
    /// <returns><c>false if no obstacles found</c>, <c>true if there is an obstacle</c>.</returns>
    /// <param name="iStartPoint">The start point</param>
    /// <param name="iTargetPoint">The target point</param>
    /// <param name="iTargetName">Target name to identify if the raycast hit to the target you want</param>
    /// <param name="iLenght">Lenght.</param>
    private bool CheckForObstacle(Vector3 iStartPoint, Vector3 iTargetPoint, string iTargetName,float iLenght)
    {
        Vector3 l_vDirection = iTargetPoint - iStartPoint;        
        l_vDirection.Normalize();
        // Gives true only when the first collider hit within iLenght belongs to an object named
        // iTargetName, meaning a clear line to the target; a nearer blocker or no hit gives false.
        if(Physics.Raycast(iStartPoint,l_vDirection,out m_rcInfo,iLenght, m_iMaskLayerToSearchPlayer))
        {
            return (m_rcInfo.collider.gameObject.name == iTargetName);
        }
        return false;
    }

    private void DrawVisibilityCone2()
    {
        m_fCurrentRadians = m_fStartRadians;        
        Vector3 l_vStartDirection = transform.forward;
        Vector3 l_vDirection = transform.forward;
        int l_iVertIndex = 0;
        for(int l_iVertIndices = 0; l_iVertIndices < m_iConeVisibilityPrecision+1; ++l_iVertIndices)
        {
            // Rotates forward about the vertical axis by m_fCurrentRadians in the XZ plane,
            // leaving y as forward's y.
            float l_fNewRotX = l_vStartDirection.x * Mathf.Cos(m_fCurrentRadians) - l_vStartDirection.z * Mathf.Sin(m_fCurrentRadians);
            float l_fNewRotZ = l_vStartDirection.x * Mathf.Sin(m_fCurrentRadians) + l_vStartDirection.z * Mathf.Cos(m_fCurrentRadians);

            l_vDirection.x = l_fNewRotX;
            l_vDirection.z = l_fNewRotZ;

            m_fCurrentRadians += m_fSpan;
            float l_fCurrentLength = m_ConeLenght;

            // With optimisation off, each ray is cut short at the nearest collider tagged
            // level_wall or hpoint that is closer than the cone length; any other hit leaves the
            // full length.
            if(!m_bOptimizeVisibilityCone)
            {
                m_rayDir.origin = transform.position;
                m_rayDir.direction = l_vDirection.normalized;

                if(Physics.Raycast(m_rayDir,out m_rcInfo))
                {
                    
                    if(m_rcInfo.collider.tag == "level_wall" || m_rcInfo.collider.tag == "hpoint")
                    {
                        if(m_rcInfo.distance < m_ConeLenght)
                            l_fCurrentLength = m_rcInfo.distance;
                    }                    
                }                
            }
            // Ray k uses vertices 2k (inner, at the start distance) and 2k+1 (outer, at the
            // possibly shortened length, set to y = 0.2).
            m_vVertices[l_iVertIndex] = transform.position + l_vDirection.normalized*m_vStartDistanceCone;
            m_vVertices[l_iVertIndex+1] = transform.position + l_vDirection.normalized * l_fCurrentLength;
                        
            m_vVertices[l_iVertIndex+1].y = 0.2f;

            l_iVertIndex +=2;
        }

        int l_iTriIndex = 0;
        // Each step joins ray k to ray k+1 with two triangles over vertices 2k to 2k+3; with
        // precision 3, the last step reaches vertex 7, the final one.
        for(int l_iTrianglesIndex = 0; l_iTrianglesIndex< m_iTrianglesMax*3; l_iTrianglesIndex += 6) 
        {
            m_iTriangles[l_iTrianglesIndex] = l_iTriIndex;
            m_iTriangles[l_iTrianglesIndex+1] = l_iTriIndex+3;
            m_iTriangles[l_iTrianglesIndex+2] = l_iTriIndex+1;
            
            m_iTriangles[l_iTrianglesIndex+3] = l_iTriIndex+2;
            m_iTriangles[l_iTrianglesIndex+4] = l_iTriIndex+3;
            m_iTriangles[l_iTrianglesIndex+5] = l_iTriIndex+0;
            l_iTriIndex +=2;
        }
        
        
        m_mConeMesh.Clear();
        m_mConeMesh.vertices = m_vVertices;
        m_mConeMesh.triangles = m_iTriangles;
        m_mConeMesh.normals = m_vNormals;

    }

}
