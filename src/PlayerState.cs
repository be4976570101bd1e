/*
 * Numbers player states zero through three, so None implicitly takes four.
 */
using UnityEngine;

public enum PlayerState {
	Magnet=0,
	Shield=1,
	Nitros=2,
	Bullet=3,
	None
}
