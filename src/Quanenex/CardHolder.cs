using UnityEngine;

namespace Quanenex {
	/// <summary>
	/// Adds nothing to BaseClass.
	/// </summary>
	public class CardHolder : BaseClass {
	}
}
