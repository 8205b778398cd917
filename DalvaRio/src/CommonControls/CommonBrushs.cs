using System.Drawing;

namespace DalvaRio.CommonControls
{
	/// <summary>
	/// Description résumée de CommonBrushs.
	/// </summary>
	public class CommonBrushs
	{
		private CommonBrushs()
		{
		}

		/// <summary>
		/// One brush instance is shared by every caller, so disposing it would affect all users.
		/// </summary>
		private static Brush bbrush=new SolidBrush(Color.Black);
		public static Brush BlackBrush
		{get{return bbrush;}}
	}
}
