/*
 * Declares a panel type with no behavior beyond its AbstractPanel base.
 */
using UnityEngine;
using UnityEngine.UI;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	public class GuideMaskPanel : AbstractPanel {

        public GuideMaskPanel()
		{
		}
    }
}
