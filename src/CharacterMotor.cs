/*
 * One static flag, CanMove, shared across scripts; it starts true.
 */
using UnityEngine;

public class CharacterMotor : MonoBehaviour {

	public static bool CanMove=true;
}
