/*
 * Debug keyboard shortcuts and key tracking for the game. OnComAwake builds a key-code tracker,
 * whose default listener exits the game through the SDK adapter. It also builds a keyboard
 * inputter with handlers for F1 to F4 and Space. OnComLateUpdate pumps both every frame, so it
 * relies on OnComAwake having created them first. The handlers change save data directly: room
 * levels, coin balances and managers.
 */
using Qarth;
using UnityEngine;
namespace SydaTia.Game
{
	public class InputModule : AbstractModule
	{
		private IInputter m_KeyboardInputter;
		private KeyCodeTracker m_KeyCodeTracker;
		int index;
		public override void OnComLateUpdate(float dt)
		{
			m_KeyboardInputter.LateUpdate();
			m_KeyCodeTracker.LateUpdate();
		}
		protected override void OnComAwake()
		{
			m_KeyCodeTracker = new KeyCodeTracker();
			m_KeyCodeTracker.SetDefaultProcessListener(ShowBackKeydownTips);
			m_KeyboardInputter = new KeyboardInputter();
			m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F1, null, OnClickF1, null);
			m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F2, null, OnClickF2, null);
			m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F3, null, OnClickF3, null);
			m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.F4, null, OnClickF4);
			m_KeyboardInputter.RegisterKeyCodeMonitor(KeyCode.Space, null, OnClickSpace);
		}

		private void ShowBackKeydownTips()
		{
			TMonoSingleton<WeGameSdkAdapter>.S.ExitGame();
		}
		int number = 1;
		private void OnClickF1()
		{
			// Raises room 0 of the current hotel by one level and logs the new level with its next
			// upgrade price.
			RoomBaseData roomData = TSingleton<GlobalVariableControl>.S.m_CurrentHotel.GetRoomBaseDataById(0);
			roomData.AddLevel(1);
			Log.e(string.Format("等级{0}金钱{1}", roomData.m_Level, StringHelper.FormatBigMoney(roomData.GetMyUpPrice())));
		}

		private void OnClickF2()
		{
			// The first grant uses the current hotel's ID as the currency ID, and the second uses
			// the diamond ID.
			DataClassHandler<GameData>.data.AddCoins(new BigInteger("500000000000000000000"), TSingleton<GlobalVariableControl>.S.m_CurrentHotel.m_ID);
			DataClassHandler<GameData>.data.AddCoins(new BigInteger("500000"), TSingleton<GlobalVariableControl>.S.DiamondID);
		}

		private void OnClickF3()
		{
			// Adds 100 of the MoneyId currency, the one the money-based guide triggers compare
			// against.
			DataClassHandler<GameData>.data.AddCoins(new BigInteger("100"), TSingleton<GlobalVariableControl>.S.MoneyId);
		}
		private void OnClickF4()
		{
			DataClassHandler<GameData>.data.HireSuperManager();
		}

		private void CheckTread()
		{
			Log.e("线程测试");
		}

		private void OnClickSpace()
		{
			TSingleton<UIShowControl>.S.OpenOfflinePanel(300);
		}


		private void OnSceneLoadResult(string sceneName, bool result)
		{
			Log.i("SceneLoad:" + sceneName + " " + result.ToString());
		}

	}
}
