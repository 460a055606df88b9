using UnityEngine;

public class ResolutionChecker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame, so the label follows resolution or orientation changes.
		GetComponent<UILabel>().text = Screen.width.ToString()+ " -- "+Screen.height.ToString();
	}
}
