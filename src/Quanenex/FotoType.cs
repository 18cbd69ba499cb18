/*
 * Lowercase-named enum that separates Hero (value 0) from Enemy (value 1).
 */
using UnityEngine;
namespace Quanenex{
	public enum fotoType{
		Hero,
		Enemy
	}
}
