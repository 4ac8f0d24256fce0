/*
 * Fills story text tokens: the <user_name> token registered on awake is replaced, through the
 * regex helper, by the fixed name "PlayerOne".
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class PoltProcessModule : AbstractModule
	{
		private RegexHelper m_RegexHelper = new RegexHelper();
		public string ProcessDrama(string rawValue)
		{
			return m_RegexHelper.ProcessString(rawValue);
		}

		protected override void OnComAwake()
		{
			m_RegexHelper.RegisterKeyProcess("<user_name>", UserNameGetter);
		}

		private string UserNameGetter()
		{
			return "PlayerOne";
		}
	}
}
