using UnityEngine;

/// <summary>
/// Draw layers of the menu textures: a texture on a higher layer is drawn over one on a lower layer.
/// </summary>
public class SetObjectLayer : MonoBehaviour {
	public const int UI_BELOW = 1;
	public const int UI_NORMAL = 2;
	public const int UI_ABOVE = 3;
}
