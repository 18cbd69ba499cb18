using UnityEngine;
using DG.Tweening;

/// <summary>
/// Only the empty Unity message stubs are defined here, and the class sits outside the Quanenex
/// namespace.
/// </summary>
public class BoomerangSkillResources : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
