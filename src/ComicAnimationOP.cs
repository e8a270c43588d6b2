using UnityEngine;
using System.Collections;

/// <summary>
/// A comic that shows its pages in turn, PageTime seconds each. The opening comic then hides and goes
/// on to the tutorial; an ending stays on its last page.
/// </summary>
public class ComicAnimationOP : MonoBehaviour {
	public GameObject[] Pages;
	public float PageTime = 2;
	protected virtual bool Ending {
		get { return false; }
	}

	public void StartAni() {
		StopAllCoroutines();
		StartCoroutine(PlayPages());
	}

	IEnumerator PlayPages() {
		for (int i=0; i<Pages.Length; i++) {
			for (int j=0; j<Pages.Length; j++) {
				Pages[j].active = i == j;
			}
			yield return new WaitForSeconds(PageTime);
		}
		if (Ending) yield break;
		gameObject.SetActiveRecursively(false);
		WinLoseControl.setTutorial();
	}
}
