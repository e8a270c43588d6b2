using UnityEngine;

/// <summary>
/// The tutorial of each stage, indexed by MenuControl.getTotalNow(); -1 means the stage has none.
/// Tutorial n's pages are Resources/Tutorial/Dn, Dn_1, Dn_2 and so on.
/// </summary>
public class DrawTutorial_Tex : MonoBehaviour {
	public static int[] TutorialNum = new int[MenuControl.TotalMax] {
		 0,-1,-1,-1,-1,-1,-1,-1,-1,-1,
		-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,
		-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,
		-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,
		-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
}
