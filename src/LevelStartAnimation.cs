using UnityEngine;

/// <summary>
/// The level intro before stage 1 of a level after the first: pages in turn, then the tutorial.
/// </summary>
public class LevelStartAnimation : ComicAnimationOP {
}
