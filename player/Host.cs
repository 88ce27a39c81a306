// Pointer input as the host feeds it to the engine stand-in, frame by frame: taps, drags and the wheel.
using UnityEngine;

public static class Host
{
	/// <summary>Presses and releases the left button at a screen pixel, then lets the tap resolve.</summary>
	public static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Run(0.2f);
	}

	/// <summary>Presses at one pixel, moves to the other over a third of a second, and releases.</summary>
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		Input.mousePosition = new Vector3(x1, y1, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10, 0);
			Engine.Step();
		}
		Input.SetMouseButton(0, false);
		Engine.Run(0.5f);
	}

	public static void Scroll(float delta)
	{
		Input.scrollWheel = delta;
		Engine.Step();
		Input.scrollWheel = 0;
		Engine.Step();
	}
}
