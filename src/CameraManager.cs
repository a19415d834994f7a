/*
 * Moves and zooms an orthographic camera to follow a vehicle, with zoom first and then position in
 * each LateUpdate. Zoom follows the vehicle's horizontal speed, between a floor and the main
 * maximum. Reset raises that floor when the stack is tall. Near the depot the zoom target falls
 * back to the floor. After SetRunComplete a fixed finish zoom is used instead. Position
 * smooth-damps toward the vehicle plus an offset. Once the run is complete, the horizontal offset
 * blends to zero. CameraDisplacement reports how far the camera still lags its target.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	#region Serialized Fields
	[SerializeField]
	private StackManager			m_stackManager;
	[SerializeField]
	private VehicleManager			m_vehicleManager;
	[SerializeField]
	private Transform				m_vehicleTransform;
	[SerializeField]
	private Vector2					m_vehicleOffset;
	[SerializeField]
	private Camera					m_mainOrthographicCamera;
	[SerializeField]
	private float					m_mainMinZoom						= 3.8f;
	[SerializeField]
	private float					m_mainMaxZoom						= 7.0f;
	[SerializeField]
	private float					m_frontMinZoom						= 40.0f;
    [SerializeField]
	private float					m_frontMaxZoom						= 60.0f;
	[SerializeField]
	private float					m_cameraDamp						= 0.0125f;
	#endregion

	#region Private Fields
	private Vector3					m_velocity;
	private float					m_vehicleSpeed;
	private float					m_maxVehicleSpeed;
	private float					m_zoomSeconds;
	private float					m_targetZoomPercentage;
	private float					m_targetZoom;
	private bool					m_isRunComplete;
	private float					newVehicleOffset;
	private float					m_lerpTime;
	private float					m_runCompleteDamp;
	private float					m_mainOffset;
	private float					m_frontOffset;
	private float					m_distanceFromDepot;
	private float					m_finishLineZoom;
	private float					m_stackMinZoomHeight;
	private float					m_stackMaxZoomHeight;
	private float					m_twothirds;
	private Vector3					m_startPositionDressingSegment;
	private Vector2					m_cameraDisplacement				= Vector2.zero;

	#endregion

	#region Properties
	public Vector2 CameraDisplacement {
		get{return m_cameraDisplacement;}
		set{m_cameraDisplacement = value;}
	}
	#endregion

	#region Unity Methods
	private void Awake()
	{
		m_velocity = Vector3.zero;
		m_vehicleSpeed = 0.0f;
		m_maxVehicleSpeed = 10.0f;
		m_zoomSeconds = 0.5f;
		m_targetZoomPercentage = 0.0f;
		m_targetZoom = 0.0f;
		m_runCompleteDamp = 0.5f; 
		m_distanceFromDepot = 1.0f;
		m_finishLineZoom = 3.0f;
		m_stackMinZoomHeight = 5.1f;
		m_stackMaxZoomHeight = 7.6f;
		m_twothirds = 0.6666667f;
		m_startPositionDressingSegment = new Vector3( -3.8f, 2.7f, 0.0f );
	}

	private void Start()
	{
		Application.targetFrameRate = 60;
		// Reset reads the stack height, so the stack must already report its real height by Start.
		Reset();
	}
	#endregion

	#region Public Methods
	public void Reset()
	{
		CalculateZoomOffsetPercentage();
		m_isRunComplete = false;
	}

	public void SetRunComplete()
	{
		m_isRunComplete = true;
		// Restarting the blend here makes the horizontal offset fade from its full value after
		// each completed run.
		m_lerpTime = 0.0f;
	}

	public void SetMaxZoom()
	{
		m_mainOrthographicCamera.orthographicSize = m_mainMaxZoom;
	}

	public void SetMinZoom()
	{
		m_mainOrthographicCamera.orthographicSize = m_mainMinZoom;
	}

	public void SetMidZoom()
	{
		// With the default limits this is 3.8 + 3.2 * 0.5 = 5.4.
		m_mainOrthographicCamera.orthographicSize = m_mainMinZoom + ((m_mainMaxZoom - m_mainMinZoom) *0.5f);
	}

	public void SetStartPosition()
	{
		transform.position = m_startPositionDressingSegment;
	}
	#endregion

	#region Private Methods
	private void CalculateZoomOffsetPercentage()
	{
		float stackHeight = m_stackManager.GetStackHeight();
		float percentHeightOverMax = 0.0f;

		// Stacks at or below the minimum height leave the percentage at zero, so the zoom floor is
		// not raised.
		if((stackHeight) > (m_stackMinZoomHeight))
		{
			// For a height of 6.35: 1 - (7.6 - 6.35) / 2.5 = 0.5. The main offset is then 3.2 *
			// 0.6667 * 0.5 ≈ 1.07.
			percentHeightOverMax = 1.0f - ((m_stackMaxZoomHeight - stackHeight)/(m_stackMaxZoomHeight - m_stackMinZoomHeight));
		}

		m_mainOffset = (((m_mainMaxZoom - m_mainMinZoom)) * m_twothirds) * percentHeightOverMax;
		m_frontOffset = (((m_frontMaxZoom - m_frontMinZoom)) * m_twothirds) * percentHeightOverMax;

	}

	private void LateUpdate() 
	{
		UpdateZoom();
		UpdatePosition();
	}

	private void UpdateZoom()
	{
		m_vehicleSpeed = Mathf.Abs( m_vehicleManager.GetVelocity().x );
		// A stopped vehicle keeps the last percentage, so the zoom does not snap back when speed
		// drops to zero.
		if( m_vehicleSpeed > 0.0f )
		{
			// A speed of 5 gives 0.5. Speeds above 10 give more than 1 and push the target past
			// the maximum.
			m_targetZoomPercentage = m_vehicleSpeed/m_maxVehicleSpeed;
		}

		if( IsRunComplete() || IsAtDepot() )
		{
			m_targetZoomPercentage = 0.0f;
		}

        float minZoom = m_mainMinZoom + m_mainOffset;

		if( !IsRunComplete() )
		{
			// With an offset of 1.07, the floor is 4.87. At 0.5 the target is 4.87 + 2.13 * 0.5 ≈
			// 5.93.
			m_targetZoom = minZoom + (m_mainMaxZoom - minZoom)  * m_targetZoomPercentage;
		}
		else
		{
			m_targetZoom = m_finishLineZoom;
		}

		// The blend factor is deltaTime * 0.5. At 60 fps this closes about 0.8% of the gap each
		// frame, so zoom eases in rather than jumping.
		m_mainOrthographicCamera.orthographicSize = Mathf.Lerp( m_mainOrthographicCamera.orthographicSize , m_targetZoom , Time.deltaTime * m_zoomSeconds );
	}

	private void UpdatePosition()
	{
		Vector3 targetPosition;

		if( IsRunComplete() )
		{
			newVehicleOffset = Mathf.Lerp(m_vehicleOffset.x, 0f, m_lerpTime);
			// This advances by the fixed step on every rendered frame, not per second. With a 0.02
			// step it grows by 0.01 per frame, so the clamped Lerp reaches zero offset after 100
			// frames.
			m_lerpTime += m_runCompleteDamp* Time.fixedDeltaTime;

			targetPosition = new Vector3(m_vehicleTransform.position.x + newVehicleOffset, m_vehicleTransform.position.y + m_vehicleOffset.y, transform.position.z);

			transform.position = Vector3.Slerp(transform.position, targetPosition, Time.fixedDeltaTime);

			m_cameraDisplacement = Vector2.zero;
		}
		else
		{
			targetPosition = new Vector3(m_vehicleTransform.position.x + m_vehicleOffset.x, m_vehicleTransform.position.y + m_vehicleOffset.y, transform.position.z);
			transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref m_velocity, m_cameraDamp);

			// This is the gap SmoothDamp has not yet closed. Other code can read it through
			// CameraDisplacement.
			m_cameraDisplacement = (Vector2)(targetPosition - transform.position);
		}
	}

	private bool IsRunComplete()
	{
		return m_isRunComplete;
	}

	private bool IsAtDepot()
	{
		// The camera counts as at the depot while its x is below 1.0.
		return transform.position.x < m_distanceFromDepot ? true : false;
	}

	public Vector2 GetVehicleOffset()
	{
		return m_vehicleOffset;
	}
	#endregion
}
