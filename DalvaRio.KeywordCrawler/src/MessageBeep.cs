/*
 * Plays a Windows system sound. The static Beep casts the BeepType value to uint and passes it to
 * user32's MessageBeep, and the private constructor stops callers from creating instances.
 */
using System;
using System.Runtime.InteropServices;
namespace DalvaRio.KeywordCrawler
{
	public class MessageBeep
	{
		[DllImport("kernel32.dll", EntryPoint = "Beep")]
		private static extern bool Beep(Int32 freq, Int32 duration);
		[DllImport("user32.dll", EntryPoint = "MessageBeep")]
		private static extern bool mb(uint bt);
		private MessageBeep(){}
		public static void Beep(BeepType Type)
		{
			mb((uint)Type);
		}
	}
}
