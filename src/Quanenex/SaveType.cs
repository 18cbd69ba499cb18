using UnityEngine;
namespace Quanenex
{
	/// <summary>
	/// ignore is 0, so an unset save type means ignore.
	/// </summary>
	public enum saveType
	{
		ignore,
		saveThisState,
		saveNextState
	}
}
