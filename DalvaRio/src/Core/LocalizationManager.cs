using System.Globalization;

namespace DalvaRio.Core
{
	/// <summary>
	/// Tells which language the user interface speaks.
	/// </summary>
	public class LocalizationManager
	{
		private LocalizationManager(){}

		/// <summary>"FR" when the user's interface culture is French, otherwise "EN".</summary>
		public static string Lng
		{
			get{return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? "FR" : "EN";}
		}
	}
}
