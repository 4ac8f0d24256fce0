/*
 * Plain data holder for a position entry: an index, a translate flag, and start, target and pause
 * points that default to zero.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
namespace SydaTia.Game
{
    /// <summary>
    /// 位置
    /// </summary>
    public class Pos
    {
        public int m_index;
        public bool m_translate;

        public Vector3 m_posStart = Vector3.zero;
        public Vector3 m_posTarget = Vector3.zero;
        public Vector3 m_posPause = Vector3.zero;
    }
}
