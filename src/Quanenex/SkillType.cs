using UnityEngine;
namespace Quanenex{
	/// <summary>
	/// Lebih_Dari is 0, so it is the default value.
	/// </summary>
	public enum SkillType{
		Lebih_Dari,
		Kurang_Dari,
	}
}
