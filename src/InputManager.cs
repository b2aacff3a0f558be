using UnityEngine;

namespace TalroDor.BallX;

public class InputManager : MonoBehaviour
{
	// Raised with the mouse position when the button is released
	public event System.Action<Vector3> Released;

	void Update ()
	{
		if (Input.GetMouseButtonUp (0))
			Released?.Invoke (Input.mousePosition);
	}
}
