using UnityEngine;
using DG.Tweening;

public class BoomerangSkillResources : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
