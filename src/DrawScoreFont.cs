using UnityEngine;
using System.Collections;

/// <summary>
/// Draws numbers with bitmap digits, each a child of this object's, NumWidth apart.
/// </summary>
public class DrawScoreFont : MonoBehaviour {
	public Texture[] NumImg = new Texture[10];
	public Texture OtherImg;
	public float NumWidth = 0.3f;

	/// <summary>
	/// Draws num as one group of digits: ending at pos when right is set, else centred on it.
	/// </summary>
	public GameObject DrawNum(int num, Vector3 pos, bool right) {
		GameObject group = new GameObject("Num"+num);
		group.transform.parent = transform;
		string digits = num.ToString();
		for (int i=0; i<digits.Length; i++) {
			float x = right ? pos.x-(digits.Length-1-i)*NumWidth : pos.x+(i-(digits.Length-1)/2f)*NumWidth;
			DrawTexture(NumImg[digits[i]-'0'],new Vector3(x,pos.y,pos.z),group);
		}
		return group;
	}

	/// <summary>
	/// Draws the separator of "level-stage".
	/// </summary>
	public void DrawOther(Vector3 pos) {
		DrawTexture(OtherImg,pos,gameObject);
	}

	/// <summary>
	/// Counts up to num in ten steps, redrawing every step seconds, and ends on num.
	/// </summary>
	public IEnumerator DrawCountNum(int num, Vector3 pos, float step) {
		GameObject shown = null;
		for (int i=0; i<=10; i++) {
			if (shown != null) Destroy(shown);
			shown = DrawNum(num*i/10,pos,true);
			yield return new WaitForSeconds(step);
		}
	}

	/// <summary>
	/// Removes all that this font has drawn.
	/// </summary>
	public void CleanFont() {
		foreach (Transform child in transform) {
			Destroy(child.gameObject);
		}
	}

	void DrawTexture(Texture texture, Vector3 pos, GameObject parent) {
		GameObject digit = new GameObject(texture.name);
		digit.transform.parent = parent.transform;
		digit.transform.position = pos;
		digit.AddComponent<Renderer>().material.mainTexture = texture;
	}
}
