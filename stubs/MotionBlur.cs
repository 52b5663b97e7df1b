// A stand-in for the camera's motion-blur image effect, which drgtrgr enables. It draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour {
}
