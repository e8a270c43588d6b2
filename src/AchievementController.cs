/*
 * Fixes the achievement count, 29, which sizes the achievement arrays.
 */
using UnityEngine;

public class AchievementController : MonoBehaviour {
	public const int AchievementMax = 29;
}
