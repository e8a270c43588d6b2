/*
 * Wraps the touch API: each query reports whether touch number num is in one phase this frame and,
 * when it is, stores that touch's fingerId and screen position in the shared static fields.
 */
using UnityEngine;

public static class InputController {
	public static int TouchCount = 0;
	/// <summary>
	/// position and fingerId keep the values from the last query that returned true; a false result
	/// leaves them unchanged.
	/// </summary>
	public static Vector3 position;
	public static int mousebuttonnow;
	public static int fingerId;
	public static int getTouchCount(int mousebutton) {
		return Input.touchCount;
	}
	public static bool getTouchDown(int num) {
		if (Input.touchCount > num) {
			if (Input.GetTouch(num).phase == TouchPhase.Began) {
					fingerId = Input.GetTouch(num).fingerId;
					position = Input.GetTouch(num).position;
					return true;
			} else return false;
		} else return false;
	}
	
	public static bool getTouch(int num) {
		if (Input.touchCount > num) {
			if (Input.GetTouch(num).phase == TouchPhase.Stationary || Input.GetTouch(num).phase == TouchPhase.Moved) {
				fingerId = Input.GetTouch(num).fingerId;
				position = Input.GetTouch(num).position;
				return true;
			} else return false;
		} else return false;
	}
	
	public static bool getTouchUp(int num) {
		if (Input.touchCount > num) {
			if (Input.GetTouch(num).phase == TouchPhase.Ended) {
				fingerId = Input.GetTouch(num).fingerId;
				position = Input.GetTouch(num).position;
				return true;
			} else return false;
		} else return false;
	}
}
