/*
 * Moves a row of three Items horizontally and refills it. reset hands the current values back to
 * SetManager's stack, drops the items from the selection, empties them, moves the row and draws
 * three new values from the stack. resetToDefault only returns the row to the position captured in
 * Awake and empties it.
 */
using UnityEngine;

/*
 * This handler the set, containes 3 Items and moves
 */

public class Set : MonoBehaviour {
	
	public SetManager setManager;
	private RectTransform recTransform;
	public Item item1;
	public Item item2;
	public Item item3;
	private Vector2 initialPosition;

	void Awake () {
		recTransform =  gameObject.GetComponent<RectTransform> ();
		initialPosition = recTransform.anchoredPosition;
	}

	public void setRamdomValues() {
		item1.setValue (setManager.spriteProvider.getPureRandomIndexForTutorial());
		item2.setValue (setManager.spriteProvider.getPureRandomIndexForTutorial());
		item3.setValue (setManager.spriteProvider.getPureRandomIndexForTutorial());
	}

	public void setValues(string val1, string val2, string val3) {
		item1.reset();
		item2.reset();
		item3.reset();

		item1.setValue(val1);
		item2.setValue(val2);
		item3.setValue(val3);
	}

	public void resetToDefault() {
		recTransform.anchoredPosition = initialPosition;
		item1.reset();
		item2.reset();
		item3.reset();
	}

	public void reset(float newPosition) {
		// Values are pushed to the stack before item.reset, which overwrites them with the empty
		// sentinel.
		setManager.addToStack (item1.getValue ());
		setManager.addToStack (item2.getValue ());
		setManager.addToStack (item3.getValue ());

		setManager.removeSelectedItem (item1);
		setManager.removeSelectedItem (item2);
		setManager.removeSelectedItem (item3);

		item1.reset();
		item2.reset();
		item3.reset();

		moveTo(newPosition);
		item1.setValue (setManager.getRandomValueFromStack ());
		item2.setValue (setManager.getRandomValueFromStack ());
		item3.setValue (setManager.getRandomValueFromStack ());
	}

	public float getX() {
		return recTransform.anchoredPosition.x;
	}

	//Our Finalx is a minus
	public bool moveLeft(float plus, float finalX) {
		// With plus -10 and finalX -200: from x -175 the row moves to -185 and the method returns
		// false. From -185, the check -10 < -5 holds, so it returns true without calling moveTo.
		float horizontalPosition = recTransform.anchoredPosition.x + plus;

		float distanceToGo = finalX - horizontalPosition;
		bool objEnd = false;
		if(plus < distanceToGo ) {
			horizontalPosition = finalX;
			objEnd = true;
		}else {
			moveTo(horizontalPosition);
		}

		return objEnd;
	}

	public void moveTo(float newPosition) {
		recTransform.anchoredPosition = new Vector2 (newPosition , recTransform.anchoredPosition.y);
	}
}
