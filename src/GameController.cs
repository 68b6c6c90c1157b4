/*
 * One static flag, read and cleared by the hero's controller.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public static bool vincdelnivell2 = false;
}
