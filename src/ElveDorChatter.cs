/*
 * Plays a chatter sound at random intervals during play, and pushes the next one back whenever
 * ON_HERO_SOUND_PLAYED is received.
 */
using UnityEngine;

public class ElveDorChatter : MonoBehaviour
{
	[SerializeField]
	private AudioPlayer m_audioPlayer;

	[SerializeField]
	private GameStateMachine m_gameStateMachine;
	private MessageService m_messageService;

	[Range(1f, 300f)]
	[SerializeField]
	private float m_minSoundInterval = 10f;

	[SerializeField]
	[Range(1f, 300f)]
	private float m_maxSoundInterval = 20f;

	/// <summary>
	/// Stays at float.MaxValue until Awake schedules the first sound between the min and max
	/// interval from now.
	/// </summary>
	private float m_nextSoundTime = float.MaxValue;

	private void Awake()
	{
		m_messageService = ServiceLocator.GetService<MessageService>();
		m_messageService.Subscribe("ON_HERO_SOUND_PLAYED", OnHeroSoundPlayed);
		SetNextSoundTime();
	}

	private void OnDestroy()
	{
		m_messageService.Unsubscribe("ON_HERO_SOUND_PLAYED", OnHeroSoundPlayed);
	}

	private void Update()
	{
		CheckForNextSound();
	}

	private void CheckForNextSound()
	{
		// The timer is rescheduled on every expiry, but the sound plays only in GAME_PLAY or
		// TUTORIAL_PLAY; in other states that slot is skipped.
		if (Time.time > m_nextSoundTime)
		{
			SetNextSoundTime();
			switch (m_gameStateMachine.CurrentState)
			{
			case GameState.GAME_PLAY:
			case GameState.TUTORIAL_PLAY:
				m_audioPlayer.Play(0);
				break;
			}
		}
	}

	private void SetNextSoundTime()
	{
		m_nextSoundTime = Time.time + Random.Range(m_minSoundInterval, m_maxSoundInterval);
	}

	private void OnHeroSoundPlayed(params object[] a_data)
	{
		SetNextSoundTime();
	}
}
