/*
 * Game-over panel that opens by activating its GameObject and closes by playing the Animator's
 * "Close" state, but only while layer 0 is in "Open", so a close call made during any other state
 * is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * Used Only for the GameOver Panel
 */

public class PanelPopup : MonoBehaviour {
	
	public RectTransform sliderObject;
	public Image background;

	void Awake () {
	
	}
	
	private void disableObjectFromHirachy() {
		gameObject.SetActive(false);
	}
	
	public void close() {
		Animator anim = GetComponent<Animator>();
		AnimatorStateInfo currState = anim.GetCurrentAnimatorStateInfo(0);
		if(currState.IsName("Open")) {
			anim.Play("Close");
		}
	}
	
	public void open() {
		gameObject.SetActive(true);
	}
}
