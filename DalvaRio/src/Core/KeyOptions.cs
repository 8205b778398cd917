namespace DalvaRio.Core
{
	/// <summary>
	/// Determines registry root for &quot;Setting&quot; classes
	/// </summary>
	public enum RegistryRoot{
		/// <summary>Local machine config root</summary>
		LocalMachine,
		/// <summary>Cuttent user config root</summary>
		CurrentUser
	}
	/// <summary>
	/// Global and User scopes for a key, alongside RegistryRoot.
	/// </summary>
	public enum KeyType{
		Global,
		User
	}
}
