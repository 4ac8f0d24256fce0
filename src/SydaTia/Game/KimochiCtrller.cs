/*
 * Shows a mood face: SetKimochii fades in the surrounding sprites one after another, then the
 * happy or sad face, and starts a two-second timer. Update counts that timer down and fades every
 * sprite out once it runs out. Calling SetKimochii again restarts the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
	public class KimochiCtrller : MonoBehaviour
	{
		public List<SpriteRenderer> sprFades;
		public SpriteRenderer sprHappy;
		public SpriteRenderer sprSad;

		private float _fKimochiCounter;
		/// <summary>
		/// Seconds the face stays fully shown before Update starts the fade-out.
		/// </summary>
		private float _fKimochiTime=2;

		public void SetKimochii(bool state)
		{

			if (sprFades != null)
			{
				for (int i = 0; i < sprFades.Count; i++)
				{
					var spr = sprFades[i];
					spr.gameObject.SetActive(true);
					spr.color = new Color(1, 1, 1, 0);
					spr.DOKill();
					// Staggered start: with three sprites the fades begin at 0, 0.2 and 0.4
					// seconds.
					spr.DOFade(1, 0.5f).SetDelay(i * 0.2f);
				}
			}

			sprHappy.gameObject.SetActive(state);
			sprSad.gameObject.SetActive(!state);
				
			var tarSpr = state ? sprHappy : sprSad;
			tarSpr.color = new Color(1, 1, 1, 0);
			// Killing first stops a fade-out still running from the previous call.
			tarSpr.DOKill();
			tarSpr.DOFade(1, 0.5f).SetDelay(0.6f).OnComplete(() => {
				tarSpr.transform.DOKill();
				tarSpr.transform.DOShakeScale(0.2f, 0.2f, 20, 90);
			});

			_fKimochiCounter = _fKimochiTime;

		}

		private void Awake()
		{
			sprHappy.gameObject.SetActive(false);
			sprSad.gameObject.SetActive(false);
			sprFades.ForEach(p => {
				p.gameObject.SetActive(false);
			});
		}

		private void Update()
		{
			if (_fKimochiCounter > 0)
			{
				_fKimochiCounter -= Time.deltaTime;
				if (_fKimochiCounter <= 0)
				{
					sprFades.ForEach(p => {
						p.DOKill();
						p.DOFade(0, 0.5f);
					});

					sprHappy.DOKill();
					sprHappy.DOFade(0, 0.5f);
					sprSad.DOKill();
					sprSad.DOFade(0, 0.5f);
				}
			}
		}


	}


}
