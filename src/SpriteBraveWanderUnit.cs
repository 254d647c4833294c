/*
 * Walks a sprite horizontally across a band that runs from -440 to +440 in local x. InitParameter
 * stores the objects and, only if all three are non-null, places the unit at a random edge via
 * RandomWander. RandomWander sets its size, speed and facing from the BraveWalkUI tables, keyed by
 * position type. Each Update first gives BraveWalkUI's train flags a chance to pin the unit and
 * skip movement. Otherwise the unit moves after its start wait, and once past either edge it sends
 * the callback message and respawns.
 */
using UnityEngine;
using System.Reflection;

public class SpriteBraveWanderUnit : MonoBehaviour
{
	// ================================================================================
	// member variable
	const bool m_bEnableWaitInStart = true;	
	public static bool ENABLE_WAIT_IN_START
	{
		get { 
		return m_bEnableWaitInStart;
		} 
	}	
	
	/// <summary>
	/// Half-width of the walk band in local x: units spawn at exactly ±440 and respawn once the
	/// absolute x exceeds it.
	/// </summary>
	static float s_Destination = 440f;

    public const string LOG_SCOPE = "SpriteBraveWanderUnit:";
	static bool m_IsShowLog = false;
	/// <summary>
	/// Set only after CheckGameObject passes; _UpdatePosition does nothing until then, so a failed
	/// init leaves the unit idle.
	/// </summary>
	bool m_IsCheckGameObjectSuccess = false;

	public enum EFaceDirection
	{
		EFD_RIGHT = 0	,		
		EFD_LEFT ,	
	}

	EFaceDirection m_FaceDirection;		
	EBraveWalkPosition m_PositionType;

	static float s_RandomRangePercent = 0f;
	
	float m_BaseSpeed = 0.5f;
	float m_Speed = 1f;

	float m_BaseScale = 1;
	float m_ShowScale = 1;	
	float m_ShowYPosition = 1;
		
	
	GameObject m_CallBackGameObject = null;
	string m_ChangeUnitCallBack = string.Empty;
		
	GameObject m_PositionGameObject = null;
	GameObject m_ScaleGameObject = null;
	/// <summary>
	/// Shared scratch vector reused by several setters; each Set overwrites all three components
	/// before it is assigned.
	/// </summary>
	Vector3 m_TempVector3 = new Vector3();	

	/// <summary>
	/// The initial 2 seconds is never used for movement, since RandomWander replaces it before
	/// _UpdatePosition can run.
	/// </summary>
	float m_WaitTimer = 2f;

	// ================================================================================
	void Awake()
	{
		
	}
	
	bool CheckGameObject()
	{
	    string theLogScope = LOG_SCOPE + MethodBase.GetCurrentMethod().Name;
	    if(m_IsShowLog==true){
	        Debug.Log( theLogScope );
	    }
	    
	    if (m_PositionGameObject==null 
      	  || m_ScaleGameObject==null 
	      || m_CallBackGameObject==null)
	    {
	        Debug.LogError(theLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
	        return false;
	    }

		return true;
	}

	// Update is called once per frame
	void Update()
	{
		if( FixPositionByTrain() )
		{
			return;
		}
		_UpdatePosition();
	}	
	// ================================================================================
		
	public void InitParameter( EBraveWalkPosition Value
		,					               float BaseScale
		,					               float BaseSpeed
		,	      GameObject CallBackGameObject
		,  string ChangeUnitCallBack
		, GameObject PositionGameObject
            , GameObject ScaleGameObject )
	{	
		m_PositionType = Value;
		m_BaseScale = BaseScale;
		m_BaseSpeed = BaseSpeed;			
		m_CallBackGameObject = CallBackGameObject;
		m_ChangeUnitCallBack = ChangeUnitCallBack;
		m_PositionGameObject = PositionGameObject;
		m_ScaleGameObject = ScaleGameObject;

		
	
		if( CheckGameObject() == false )
		{
			return;
		}	
		m_IsCheckGameObjectSuccess = true;
		RandomWander( m_PositionGameObject );	
	}

	// ================================================================================
	void _UpdatePosition()
	{			
		if( m_IsCheckGameObjectSuccess == false )
			return;
		
		// The bound is tested on local x, while Moveforward translates in world space.
		if( Mathf.Abs( m_PositionGameObject.transform.localPosition.x ) > s_Destination )	
		{					
			// 呼叫回來
			m_CallBackGameObject.SendMessage( m_ChangeUnitCallBack );
			
			// 重新暫時
			RandomWander( m_PositionGameObject );       
			return;
		}
		
		if( ENABLE_WAIT_IN_START )
		{
			// Counts down with frame time; a wait of 0 still costs one frame, since 0 is not below
			// 0 until after the first subtraction.
			if( m_WaitTimer < 0f )
			{	
				Moveforward( m_PositionGameObject , m_FaceDirection );	
			}	
			else
			{
				m_WaitTimer -= Time.deltaTime;
			}			
		}		
		else
		{
			Moveforward( m_PositionGameObject , m_FaceDirection );	
		}	
	}
	
	// ================================================================================
	bool FixPositionByTrain()
	{
		// While the train flag stays set, EPT_2 units are held at (0, -57) and all others are
		// parked at x 1000, with no movement or callback.
		if( BraveWalkUI.m_bFixPositionByTrain )
		{
			if( m_PositionType == EBraveWalkPosition.EPT_2 )
			{				
				UIHelper.SetUIPosition( m_PositionGameObject
					, 0f	
					, -57f	
					);		
			}
			else
			{
				UIHelper.SetUIPositionX( m_PositionGameObject , 1000f );
			}			
			
			return true;
		}
		else if( BraveWalkUI.m_bCancelFixPositionByTrain )
		{
			// The cancel flag is static and cleared here, so only the first unit to update after
			// cancelling skips a frame. Parked units then see |1000| > 440 and respawn through the
			// callback.
			BraveWalkUI.m_bCancelFixPositionByTrain = false;
			return true;
		}

		return false;	
	}

	// ================================================================================
	void SetWander( EBraveWalkPosition Value ,EFaceDirection Face )
	{
		// Order matters: SetSize rewrites localScale as uniform and positive, so SetDirection must
		// run after it to apply the x flip.
		SetPosition( Value , m_ScaleGameObject );
		
		SetSpeed( Value );
		
		SetSize( Value , m_ScaleGameObject );
		
		SetDirection( Face , m_ScaleGameObject );
	}

	// ================================================================================
	void RandomWander( GameObject PositionGameObject )
	{				
		// The int overload excludes its max, so the result is 0 or 1. A result of 0 means facing
		// right, so the unit starts at the left edge, -440.
		int Range = UnityEngine.Random.Range( (int)EFaceDirection.EFD_RIGHT ,  (int)EFaceDirection.EFD_LEFT+1 );

		if( Range == (int)EFaceDirection.EFD_RIGHT)
			m_TempVector3.Set(  s_Destination * -1f , PositionGameObject.transform.localPosition.y , PositionGameObject.transform.localPosition.z );		
		else		
			m_TempVector3.Set( s_Destination 
			                  , PositionGameObject.transform.localPosition.y	
			                 ,   PositionGameObject.transform.localPosition.z 
			                  );
		
		PositionGameObject.transform.localPosition = m_TempVector3;				

		SetWander( m_PositionType ,  (EFaceDirection)Range );

		Moveforward( PositionGameObject , m_FaceDirection );

		// The int overload of Range gives 0 or 1, so the start wait is either zero or one second.
		if( ENABLE_WAIT_IN_START )
		    m_WaitTimer = UnityEngine.Random.Range( 0,2 );
	}
	 
	// ================================================================================
	void Moveforward( GameObject PositionGameObject , EFaceDirection Direction )
	{
		if( Direction == EFaceDirection.EFD_RIGHT )
		{
			PositionGameObject.transform.Translate( 
				Vector3.right * Time.deltaTime * m_Speed, Space.World);
		}
		else
		{		
			PositionGameObject.transform.Translate( 
				Vector3.left * Time.deltaTime * m_Speed, Space.World);    
		}
	}
	
	// ================================================================================
	void SetSize( EBraveWalkPosition Value , GameObject ScaleGameObject )
	{	
		float rScale = BraveWalkUI.s_ScaleList[(int)Value];
		m_ShowScale = rScale * m_BaseScale;

		m_TempVector3.Set( m_ShowScale , m_ShowScale , m_ShowScale );	
		ScaleGameObject.transform.localScale = m_TempVector3;
	}

	// ================================================================================
	void SetPosition( EBraveWalkPosition Value , GameObject ScaleGameObject )
	{	
		float rScale = BraveWalkUI.s_YPositionList[(int)Value];
		// The y offset scales with the base scale. For example, a table value of 10 with base
		// scale 0.5 gives y 5; x and z are reset to 0.
		m_ShowYPosition = rScale * m_BaseScale;	
		
		m_TempVector3.Set( 0 , m_ShowYPosition , 0   );	
		ScaleGameObject.transform.localPosition = m_TempVector3;
	}

	// ================================================================================
	void SetDirection( EFaceDirection Face , GameObject ScaleGameObject )
	{	
		m_FaceDirection = Face;
		
		float Value = 1.0f;
		// Facing right negates x scale and facing left keeps it; the sign is applied to the scale
		// SetSize just wrote.
		if( Face == EFaceDirection.EFD_RIGHT )
			Value = -1;

		Vector3 TSca = ScaleGameObject.transform.localScale;
		m_TempVector3.Set( 
			TSca.x * Value	
			,TSca.y	
			,TSca.z 
			);
		
		ScaleGameObject.transform.localScale = m_TempVector3;
	}		
	
	// ================================================================================
	void SetSpeed( EBraveWalkPosition Value )
	{			
		float rScale = BraveWalkUI.s_SpeedList[(int)Value];
		// With the percent at 0 the factor is exactly 1. With 0.2 it would fall between 0.8 and 1,
		// so a table value of 100 and base 0.5 give 40 to 50 units per second.
		float nRandomRange = 1.0f - s_RandomRangePercent;		
		float FinalRandom = UnityEngine.Random.Range(
			 nRandomRange	
			,1.0f );
		
		m_Speed = rScale * FinalRandom * m_BaseSpeed;
	}
	
}
