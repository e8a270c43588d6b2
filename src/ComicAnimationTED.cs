using UnityEngine;

/// <summary>
/// The true ending comic: pages in turn, staying on the last.
/// </summary>
public class ComicAnimationTED : ComicAnimationED {
}
