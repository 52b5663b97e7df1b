/*
 * A single static flag, triggered, shared across scripts; it starts false.
 */
using UnityEngine;

public class EntryTrigger : MonoBehaviour {

	public static bool triggered=false;
}
