using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerPrefsDelete : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Clears every saved ObscuredPrefs value, including coins and equipped items, whenever
		// this object starts.
		ObscuredPrefs.DeleteAll ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
