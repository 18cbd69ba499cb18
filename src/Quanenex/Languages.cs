using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// Indonesian is 0 here, while BuildType has Indonesia at 1.
	/// </summary>
	public enum Languages{
		Indonesian,
		English,
		Thailand,
		China
	}
}
