using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// There are four slots, from Kepala = 0 to Kaki = 3.
	/// </summary>
	public enum AtributType{
		Kepala,
		Badan,
		Tangan,
		Kaki
	}
}
