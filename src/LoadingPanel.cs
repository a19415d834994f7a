/*
 * Drives a loading screen Animator. Callers trigger loading completion or jump straight to the
 * closed pose, and the public finish methods pass through to the open and close callbacks.
 */
using System;
using UnityEngine;

public class LoadingPanel : MonoBehaviour 
{
	public Action CloseFinishedEvent;
	public Action OpenFinishedEvent;

	private Animator m_animator;
	private readonly int m_loadingCompleteHash = Animator.StringToHash("LoadingComplete");
	private readonly int m_closeHash = Animator.StringToHash("Close");

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	public void TriggerLoadingComplete()
	{
		m_animator.SetTrigger(m_loadingCompleteHash);
	}

	public void OnCloseFinished()
	{
		if (CloseFinishedEvent != null)
		{
			CloseFinishedEvent.Invoke();
		}
	}

	public void OnOpenFinished()
	{
		if (OpenFinishedEvent != null)
		{
			OpenFinishedEvent.Invoke();
		}
	}

	public void SetClosed()
	{
		// Plays the Close state on layer 0 at normalized time 1, which is its final frame.
		m_animator.Play(m_closeHash, 0, 1f);
	}
}
