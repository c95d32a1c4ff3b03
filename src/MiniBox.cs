/*
 * Shows one small preview image for a value, popping it in from zero scale with a LeanTween scale
 * whose start is staggered by position.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniBox : MonoBehaviour {
	
	private Image image;
	public string initialValue;
	private string value;

	private string emptyBoxValue = Config.spriteProvider_EMPTY_ITEM;
	private float miniItemAlpha = 1;
	private float emptyBoxAlpha = 0.05f;

	public Image getImage() {
		return image;
	}

	private void Awake() {
		image = GetComponent<Image> ();
	}

	public void setValue(string val, Sprite sprite, float position = 0) {

		// Stagger delay in seconds: position 3 waits 0.1 s, and position 6 waits 0.2 s.
		float delay = position / 30f;

		image.sprite = sprite;
		value = val;

		image.transform.localScale = new Vector3(0,0,0);
		LeanTween.scale(this.gameObject, new Vector3(1,1,1), 0.2f).setDelay(delay).setOnComplete(
			() => {
				LeanTween.scale(this.gameObject, new Vector3(1,1,1), 0.2f);
			}
		);

		// Empty sentinel values are drawn at alpha 0.05, and any other value at full alpha.
		if(val == emptyBoxValue) {
			Utilities.alphaImageColor(image, emptyBoxAlpha);
		}else {
			Utilities.alphaImageColor(image, miniItemAlpha);
		}
	}

	public void setInitialValue(string val) {
		initialValue = val;
	}

	public string getValue() {
		return value;
	}
}
