/*
 * Four attribute kinds, Kepala, Badan, Tangan and Kaki, numbered 0 to 3 in order.
 */
using UnityEngine;

namespace Quanenex{
	public enum AtributType{
		Kepala,
		Badan,
		Tangan,
		Kaki
	}
}
