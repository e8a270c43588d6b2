using UnityEngine;

/// <summary>
/// The ending comic: pages in turn, staying on the last.
/// </summary>
public class ComicAnimationED : ComicAnimationOP {
	protected override bool Ending {
		get { return true; }
	}
}
