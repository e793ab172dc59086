using UnityEngine;

/// <summary>
/// Serializable so each level's values can be edited in the Inspector.
/// </summary>
[System.Serializable]
public struct KnifeLevel
{
	public float knivesAtStart;
	public int knivesNo;
	public AnimationCurve anim;
	public Sprite targetSprite;
}
