/*
 * Singleton holding a debug menu flag and a life-rate value, plus a fixed-size immediate-mode
 * button helper.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class MyDebugTools : TMonoSingleton<MyDebugTools>
	{
		public bool isOpenMenu;
		public bool ButtonClick(string buttonName){
			return GUILayout.Button(buttonName, GUILayout.Width(200), GUILayout.Height(120));
		}
		public double debugLifeRate = 1;

		private void OnGUI()
		{
			if (!isOpenMenu)
				return;
		}
	}
}
