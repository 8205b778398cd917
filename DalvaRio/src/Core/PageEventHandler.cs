namespace DalvaRio.Core
{
	/// <summary>
	/// Summary description for PageEventHandler.
	/// </summary>
	public delegate void PageEventHandler(object sender,PageEventArgs e);
}
