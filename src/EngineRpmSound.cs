/*
 * Simulates engine sound from input fed through UpdateMotorData. An rpm value between 0 and 1
 * rises while accelerating and falls otherwise, a gear is chosen from speed bands, and each gear
 * loops its own sound whose pitch follows the rpm. Gear 0 is idle. A separate brake sound at index
 * 3 starts or stops only when the brake state changes.
 */
using UnityEngine;

public class EngineRpmSound : MonoBehaviour
{
	[System.Serializable]
	private class GearInfo
	{
		public int SoundIndex;

		public int MinSpeedThreshold;

		public int MaxSpeedThreshold;

		[Range(0f, 10f)]
		public float MinRpmPitch = 0.75f;

		[Range(0f, 10f)]
		public float MaxRpmPitch = 1.5f;
	}

	[SerializeField]
	private AudioPlayer m_audioPlayer;

	[SerializeField]
	private GearInfo[] m_gearInfo;

	private bool m_isActive;

	private bool m_isAccelerating;

	private bool m_isBraking;

	private float m_speed;

	private float m_rpm;

	private int m_currentGear;

	private const int c_idleIndex = 0;

	private const int c_brakeIndex = 3;

	private const float c_idleRpmThreshold = 0.1f;

	/// <summary>
	/// With the defaults, rpm climbs from 0 to 1 in two seconds while accelerating, and falls from
	/// 1 to 0 in about 1.33 seconds otherwise.
	/// </summary>
	[SerializeField]
	[Range(0f, 1f)]
	private float m_rpmRiseRate = 0.5f;

	[Range(0f, -1f)]
	[SerializeField]
	private float m_rpmDropRate = -0.75f;

	/// <summary>
	/// Added to rpm after a shift and then clamped. With the defaults, a downshift at rpm 0.9
	/// leaves 0.7 and an upshift leaves 0.5.
	/// </summary>
	[SerializeField]
	[Range(-1f, 1f)]
	private float m_rpmDownGearShift = -0.2f;

	[SerializeField]
	[Range(-1f, 1f)]
	private float m_rpmUpGearShift = -0.4f;

	/// <summary>
	/// The setter acts only on a change, starting or stopping the current gear's loop. While the
	/// value is false, Update leaves rpm and gear frozen.
	/// </summary>
	public bool IsActive
	{
		get
		{
			return m_isActive;
		}
		set
		{
			if (m_isActive != value)
			{
				m_isActive = value;
				if (m_isActive)
				{
					m_audioPlayer.Play(true, m_gearInfo[m_currentGear].SoundIndex, 1f);
				}
				else
				{
					m_audioPlayer.Stop(m_gearInfo[m_currentGear].SoundIndex);
				}
			}
		}
	}

	public void StopSound()
	{
		m_audioPlayer.Stop(m_gearInfo[m_currentGear].SoundIndex);
	}

	public float GetRPM()
	{
		return m_rpm;
	}

	public void UpdateMotorData(bool a_isAccelerating, bool a_isBraking, float a_speed)
	{
		m_isAccelerating = a_isAccelerating;
		m_speed = a_speed;
		if (a_isBraking != m_isBraking)
		{
			if (a_isBraking)
			{
				m_audioPlayer.Play(c_brakeIndex);
			}
			else
			{
				m_audioPlayer.Stop(c_brakeIndex);
			}
			m_isBraking = a_isBraking;
		}
	}

	private void OnEnable()
	{
		// The flag is assigned directly rather than through the setter, so the loop started below
		// is not also played by the setter.
		m_isActive = true;
		m_isAccelerating = false;
		m_isBraking = false;
		m_speed = 0f;
		m_rpm = 0f;
		m_currentGear = 0;
		m_audioPlayer.Play(true, m_gearInfo[m_currentGear].SoundIndex, 1f);
	}

	private void OnDisable()
	{
		m_audioPlayer.Stop(m_gearInfo[m_currentGear].SoundIndex);
	}

	private void Update()
	{
		if (m_isActive)
		{
			m_rpm += (m_isAccelerating ? m_rpmRiseRate : m_rpmDropRate) * Time.deltaTime;
			m_rpm = Mathf.Clamp01(m_rpm);
			UpdateGear();
			UpdatePitch();
		}
	}

	private void UpdateGear()
	{
		switch (m_currentGear)
		{
		// From idle, accelerating picks the first gear from 1 upward whose speed band contains the
		// speed; if none does, the loop ends on the last gear. With gear 1 at 0–10 and gear 2 at
		// 10–20, a speed of 15 selects gear 2.
		case 0:
			if (m_isAccelerating)
			{
				int a_gear = 0;
				for (int i = 1; i < m_gearInfo.Length; i++)
				{
					a_gear = i;
					if (m_speed >= (float)m_gearInfo[i].MinSpeedThreshold && m_speed <= (float)m_gearInfo[i].MaxSpeedThreshold)
					{
						break;
					}
				}
				ChangeGear(a_gear);
			}
			break;
		default:
			if (!m_isAccelerating && m_rpm < c_idleRpmThreshold)
			{
				ChangeGear(0);
			}
			else
			{
				GearInfo gearInfo = m_gearInfo[m_currentGear];
				// At most one shift happens per frame, and downshifts stop at gear 1 because
				// returning to idle is handled only by the low-rpm branch above.
				if (m_currentGear > 1 && m_speed < (float)gearInfo.MinSpeedThreshold)
				{
					ChangeGear(m_currentGear - 1);
					m_rpm = Mathf.Clamp01(m_rpm + m_rpmDownGearShift);
				}
				else if (m_currentGear < m_gearInfo.Length - 1 && m_speed > (float)gearInfo.MaxSpeedThreshold)
				{
					ChangeGear(m_currentGear + 1);
					m_rpm = Mathf.Clamp01(m_rpm + m_rpmUpGearShift);
				}
			}
			break;
		}
	}

	private void ChangeGear(int a_gear)
	{
		// The old loop is stopped before m_currentGear changes, because the sound index to stop is
		// taken from the current gear.
		m_audioPlayer.Stop(m_gearInfo[m_currentGear].SoundIndex);
		m_audioPlayer.Play(true, m_gearInfo[a_gear].SoundIndex, 1f);
		m_currentGear = a_gear;
	}

	private void UpdatePitch()
	{
		GearInfo gearInfo = m_gearInfo[m_currentGear];
		// Example: a pitch range of 0.75 to 1.5 at rpm 0.5 gives 1.125.
		float a_pitch = Mathf.Lerp(gearInfo.MinRpmPitch, gearInfo.MaxRpmPitch, m_rpm);
		m_audioPlayer.SetPitch(a_pitch, gearInfo.SoundIndex);
	}
}
