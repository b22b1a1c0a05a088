// Stand-in for the Control Freak touch-input package: CFInput hands on to the engine's Input, and
// TouchController is a behaviour that can be enabled and disabled. Not the package itself.
using UnityEngine;

public static class CFInput
{
	public static bool GetKey(KeyCode key) { return Input.GetKey(key); }
	public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
	public static bool GetButton(string name) { return Input.GetButton(name); }
	public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
	public static bool GetButtonUp(string name) { return Input.GetButtonUp(name); }
}

public class TouchController : MonoBehaviour { }
