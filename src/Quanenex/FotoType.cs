using UnityEngine;
namespace Quanenex{
	/// <summary>
	/// Hero is 0, so an unset photo type means Hero.
	/// </summary>
	public enum fotoType{
		Hero,
		Enemy
	}
}
