using System;
using UnityEngine;

/// <summary>
/// Raises MouseMoved each frame while the mouse is dragged with its button held, with the drag's
/// movement on both axes.
/// </summary>
public class InputManager : MonoBehaviour
{
	public static event Action<float, float> MouseMoved;

	void Update()
	{
		if (Input.GetMouseButton(0) && MouseMoved != null)
		{
			MouseMoved(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
		}
	}
}
