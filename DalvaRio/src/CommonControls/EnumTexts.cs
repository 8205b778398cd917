namespace DalvaRio.CommonControls
{
	/// <summary>
	/// Various enumerables
	/// </summary>
	public enum GradientType{
		None,
		Linear
	}
	/// <summary>
	/// What to show for text in progressbar?
	/// </summary>
	public enum TextToShow{
		None,
		Percent,
		Value,
		Text
    }
}
