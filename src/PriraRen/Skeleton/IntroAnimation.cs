/*
 * Plays an Animation on request and reports back when it ends. Start sets the static Instance and
 * falls back to an Animation on the same GameObject. PlayAnimation stores the callback and starts
 * a coroutine that polls isPlaying, then invokes it. With no Animation, the callback runs at once.
 * OnDestroy clears Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PriraRen.Skeleton
{
	public class IntroAnimation : MonoBehaviour
	{
		private static IntroAnimation m_instance = null;
		public static IntroAnimation Instance
		{
			get
			{
				return m_instance;
			}
		}

		[SerializeField] private Animation m_animationComponent = null;
		private System.Action m_animationFinishedCallback = null;

		void Start()
		{
			m_instance = this;

			if (m_animationComponent == null)
			{
				m_animationComponent = GetComponent<Animation>();
			}
		}

		public void PlayAnimation(System.Action animationFinishedCallback)
		{
			if (m_animationComponent == null)
			{
				Debug.LogError("No m_animationComponent set!");

				if (animationFinishedCallback != null)
				{
					animationFinishedCallback.Invoke();
				}
				return;
			}

			m_animationFinishedCallback = animationFinishedCallback;
			m_animationComponent.Play();
			StartCoroutine(WaitForAnimationToEnd());
		}

		IEnumerator WaitForAnimationToEnd()
		{
			while (m_animationComponent.isPlaying)
			{
				// Waits one frame per loop until playback stops.
				yield return false;
			}

			if (m_animationFinishedCallback != null)
			{
				m_animationFinishedCallback.Invoke();
			}
			else
			{
				Debug.LogError("Intro Animation Finished, but no m_animationFinishedCallback provided!");
			}
		}

		void OnDestroy()
		{
			m_instance = null;
			Debug.Log("Killed Reference to Intro Anim");
		}
	}
}
