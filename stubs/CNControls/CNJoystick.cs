// Stand-in for CN Controls' CNJoystick: an on-screen stick whose axes the host sets; a disabled
// stick reports no input.
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
	private float horizontal;
	private float vertical;
	private bool disabled;

	// The host's side: where the player holds the stick.
	public void SetAxis(float horizontal, float vertical)
	{
		this.horizontal = horizontal;
		this.vertical = vertical;
	}

	public float GetAxis(string axisName)
	{
		if (disabled)
		{
			return 0f;
		}
		return axisName == "Horizontal" ? horizontal : vertical;
	}

	public void Enable()
	{
		disabled = false;
	}

	public void Disable()
	{
		disabled = true;
	}

	public void ResetAxisToZero()
	{
		horizontal = 0f;
		vertical = 0f;
	}
}
