namespace DalvaRio.Net.HtmlParser
{
	/// <summary>
	/// Summary description for FatalEventHandler.
	/// </summary>
	public delegate void FatalEventHandler(object sender,FatalEventArgs e);
}
