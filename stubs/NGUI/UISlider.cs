// Stand-in for NGUI's UISlider (plain): a progress bar the player can drag; the host sets its value.
using UnityEngine;

public class UISlider : UIProgressBar
{
}
