namespace Obdelin.Controls
{
	/// <summary>
	/// Specifies the visual style to be used by VistaProgressBar control
	/// </summary>
	public enum VistaProgressBarTheme
	{
		Default,
		Green,
		Blue,
		Red,
        Windows7
	}
}
