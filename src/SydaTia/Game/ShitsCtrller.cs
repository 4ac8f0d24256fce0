/*
 * Shows and clears droppings by fading their sprites between clear and white while starting or
 * stopping the particle effect. The sprites are never deactivated, so only their alpha hides them.
 */
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
	public class ShitsCtrller : MonoBehaviour
	{
		public SpriteRenderer[] ShitRenders;
		public ParticleSystem ShitParticle;

		bool _bState;
		public bool State { get { return _bState; } }

		void Awake()
		{
			for (int i = 0; i < ShitRenders.Length; i++)
			{
				ShitRenders[i].color = Color.clear;
			}
			ShitParticle.Stop();
		}

		public void Show()
		{
			// Each Show places the pile at the same fixed local position.
			transform.localPosition = new Vector3(-1.5f, -2.0f, 0);
			for (int i = 0; i < ShitRenders.Length; i++)
			{
				ShitRenders[i].color = Color.clear;
				ShitRenders[i].DOColor(Color.white, 0.5f);
			}
			ShitParticle.Play();
			_bState = true;
		}

		public void ThrowAway()
		{
			for (int i = 0; i < ShitRenders.Length; i++)
			{
				ShitRenders[i].DOColor(Color.clear, 0.5f);
			}
			ShitParticle.Stop();
			_bState = false;
		}
	}


}
