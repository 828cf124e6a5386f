using UnityEngine;

/// <summary>
/// Sizes a RectTransform by one side, keeping the other.
/// </summary>
public static class RectTransformExtensions {

	public static void SetWidth(this RectTransform rt, float width) {
		rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
	}
}
