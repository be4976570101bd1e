using UnityEngine;
namespace AnimationOrTween
{
/// <summary>
/// Values that determine when to disable an object.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Signs match Direction: negative after reverse, positive after forward.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
