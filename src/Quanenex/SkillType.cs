/*
 * Two-member enum with Lebih_Dari as 0 and Kurang_Dari as 1.
 */
using UnityEngine;
namespace Quanenex{
	public enum SkillType{
		Lebih_Dari,
		Kurang_Dari,
	}
}
