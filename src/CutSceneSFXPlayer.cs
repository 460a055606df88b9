using UnityEngine;

/// <summary>
/// Plays its own AudioSource when PlaySFX is called, with no check of the SFX setting.
/// </summary>
public class CutSceneSFXPlayer : MonoBehaviour {
    public AudioSource audio;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

    public void PlaySFX()
    {
        audio.Play();
    }
}
