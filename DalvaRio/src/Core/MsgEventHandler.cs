namespace DalvaRio.Core
{
	/// <summary>
	/// Summary description for MsgEventHandler.
	/// </summary>
	public delegate void MsgEventHandler(object sender,MsgEventArgs e);
}
