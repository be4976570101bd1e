using UnityEngine;
namespace AnimationOrTween
{
/// <summary>
/// Options used to specify what to do when the tween activates on an object that's currently disabled.
/// </summary>
public enum EnableCondition
{
	/// <summary>
	/// Zero leaves a disabled object untouched.
	/// </summary>
	DoNothing = 0,
	EnableThenPlay = 1,
}
}
