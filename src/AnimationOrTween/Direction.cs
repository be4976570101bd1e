using UnityEngine;
namespace AnimationOrTween
{
/// <summary>
/// Options used to specify the play direction of the animation.
/// </summary>

public enum Direction
{
	/// <summary>
	/// Values are signed so Reverse and Forward are negatives of each other.
	/// </summary>
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}
}
