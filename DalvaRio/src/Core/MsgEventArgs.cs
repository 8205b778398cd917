using System;

namespace DalvaRio.Core
{
	/// <summary>
	/// Carries a text message, such as a progress step.
	/// </summary>
	public class MsgEventArgs : EventArgs
	{
		public string Msg;

		public MsgEventArgs(string msg)
		{
			this.Msg = msg;
		}
	}
}
