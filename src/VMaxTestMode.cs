/*
 * ScriptableObject asset that holds a test-mode choice and a device list string, both hidden from
 * the Inspector.
 */
using UnityEngine;

public class VMaxTestMode : ScriptableObject
{
	[HideInInspector]
	public VMaxTestModeType mode = VMaxTestModeType.Test_Mode_Not_Available;
	
	[HideInInspector]
	public string deviceIDFAList;
}

public enum VMaxTestModeType
{
	Test_Mode_Not_Available,
	Test_Mode_via_ADVID,
	Test_Mode_via_ID_FROM_NETWORKS,
	Test_Mode_via_ID_FOR_ALL_DEVICES
}
