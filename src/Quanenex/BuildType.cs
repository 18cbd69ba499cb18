using UnityEngine;

namespace Quanenex{
	/// <summary>
	/// Each number beside a member is its implicit ordinal, so reordering the members changes them.
	/// </summary>
	public enum BuildType{
		International,//0
		Indonesia,//1
		Thailand,//2
		China//3
	}
}
