/*
 * Four language options with implicit values: Indonesian 0, English 1, Thailand 2 and China 3.
 */
using UnityEngine;

namespace Quanenex{
	public enum Languages{
		Indonesian,
		English,
		Thailand,
		China
	}
}
