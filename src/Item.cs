/*
 * Drives one tappable cell of a set: it holds a string value, shows the matching sprite from the
 * SetManager's sprite provider and toggles selection on tap. A value equal to the empty sentinel
 * from Config draws the empty sprite at low alpha and ignores taps. Selecting registers the item
 * with SetManager and turns its outline on.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * This handler a single item.
 */

public class Item : MonoBehaviour {

	public string value;
	private RectTransform recTransform;
	public SetManager setManager;
	private Image image;
	private bool selected;
	private Shadow shadow;
	private Outline outline;

	/// <summary>
	/// Sentinel meaning the cell holds nothing; onTap, unselect and renderBaseOnValue compare
	/// against it by string equality.
	/// </summary>
	private string emptyBoxValue = Config.spriteProvider_EMPTY_ITEM;
	private float emptyBoxAlpha = 0.1f;
	private float selectedAlpha = 1;

	public Image getImage() {
		return image;
	}

	private void Awake () {
		image = GetComponent<Image> ();
		recTransform = gameObject.GetComponent<RectTransform> ();
		shadow = gameObject.GetComponent<Shadow>();
		outline = gameObject.GetComponent<Outline>();
	}

	private void Update () {
		
	}

	public void highlight() {
		shadow = gameObject.GetComponent<Shadow>();
		outline.enabled = true;
	}
	
	public void unHighlight() {
		outline.enabled = false;
	}

	public void select() {
		selected = true;
		setManager.addSelectedItem(this);
		highlight();
	}

	public GameObject getItemClone() {
		GameObject clone = Instantiate(gameObject);
		clone.transform.parent = gameObject.transform.parent;
		clone.transform.position = gameObject.transform.position;
		return clone;
	}

	/// <summary>
	/// Restores the normal look but does not tell SetManager. onTap calls removeSelectedItem
	/// afterwards, and any other caller must do so itself.
	/// </summary>
	public void unselect() {
		selected = false;
		unHighlight();
		Utilities.alphaImageColor(image, value == emptyBoxValue ? emptyBoxAlpha : 1);
		image.sprite = value == emptyBoxValue ? setManager.spriteProvider.emptyItemSprite : setManager.spriteProvider.getSpriteByIndex(value);
	}

	public void onTap() {
		if(value == emptyBoxValue) return;

		if(!selected) {
			setManager.gameManager.audioManager.playItemTap ();
			select();
		}else {
			setManager.gameManager.audioManager.playUntap();
			unselect();
			setManager.removeSelectedItem(this);
		}
	}

	public void renderBaseOnValue() {
		image.sprite = value == emptyBoxValue ? setManager.spriteProvider.emptyItemSprite : setManager.spriteProvider.getSpriteByIndex(value);
		Utilities.alphaImageColor(image, value == emptyBoxValue ? emptyBoxAlpha : 1);
	}

	public void setValue(string val) {
		value = val;
		renderBaseOnValue ();
	}

	public string getValue() {
		return value;
	}

	/// <summary>
	/// Clears the selection and outline, then setValue redraws the cell as empty at alpha 0.1.
	/// </summary>
	public void reset () {
		unHighlight ();
		value = emptyBoxValue;
		selected = false;
		setValue (value);
	}
}
