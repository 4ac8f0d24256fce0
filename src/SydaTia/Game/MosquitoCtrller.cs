/*
 * Flies the insect in from off to the right and loops it along a fixed curve until Die swaps it to
 * its dead sprite and drops it off screen. Show and Die both kill running tweens first, so either
 * can follow the other. State is true only between a Show and the next Die.
 */
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
	public class MosquitoCtrller : MonoBehaviour
	{
		private Transform _trsDie;
		private Transform _trsNormal;

		private Vector3[] _v3PathPoses = new Vector3[]
		{
			new Vector3(-2.6f,-0.6f,0),
			new Vector3( 2.32f,-0.04f,0),
			new Vector3(-2.03f,-1.19f,0),
			new Vector3(2.53f,-2.17f,0),
			new Vector3(-1.3f, 1.72f,0)
		};

		private Vector3 _v3InitPos = new Vector3(5,3,0);

		void Awake()
		{
			transform.localPosition = _v3InitPos;
			_trsNormal = transform.Find("Normal");
			_trsDie = transform.Find("Die");
		}

		void Update()
		{
			// Mirrors the flying sprite so it faces according to which side of x = 0 it is on.
			if (transform.localPosition.x < 0)
				_trsNormal.localScale = new Vector3(-1, 1, 1);
			else
				_trsNormal.localScale = new Vector3(1, 1, 1);
		}

		bool _bState;
		public bool State { get { return _bState; } }

		public void Show()
		{
			transform.DOKill();
			_trsNormal.gameObject.SetActive(true);
			_trsDie.gameObject.SetActive(false);

			transform.localPosition = _v3InitPos;
			transform.DOLocalMoveX(1.8f, 0.5f).OnComplete(() => {

				transform.DOLocalPath(_v3PathPoses, 5, PathType.CatmullRom, PathMode.Full3D, 10).SetLoops(-1, LoopType.Yoyo).SetOptions(true);
			});

			_bState = true;
		}

		public void Die()
		{
			if (_bState)
			{
				transform.DOKill();
				_trsNormal.gameObject.SetActive(false);
				_trsDie.gameObject.SetActive(true);
				transform.DOMoveY(-10, 1.5f).OnComplete(() => {
					_trsDie.gameObject.SetActive(false);
				});
				_bState = false;
			}
		}
	}


}
