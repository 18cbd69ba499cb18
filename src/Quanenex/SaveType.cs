/*
 * Three save choices, ignore, saveThisState and saveNextState, with values 0 to 2.
 */
using UnityEngine;
namespace Quanenex
{
	public enum saveType
	{
		ignore,
		saveThisState,
		saveNextState
	}
}
