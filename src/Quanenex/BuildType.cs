/*
 * Four build targets; the trailing comments restate their implicit values, 0 through 3.
 */
using UnityEngine;

namespace Quanenex{
	public enum BuildType{
		International,//0
		Indonesia,//1
		Thailand,//2
		China//3
	}
}
