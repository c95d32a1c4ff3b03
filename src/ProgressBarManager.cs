/*
 * Tracks game time as total, a value from 0 to 100 that rises at speed units per second while
 * started; reaching 100 stops the bar and raises timeUpEvent. increase lowers total as a reward,
 * speedUP raises the speed with the score, and the bar slides left in proportion to total. The
 * three static events are invoked without a null check, so each needs a subscriber before it can
 * fire.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/*
 * Functionality for the time progress bar
 */

public class ProgressBarManager : MonoBehaviour {

	public bool started;
	public float speed;
	public float total;//0 to 100
	public RectTransform progressBarRT;
	public Image progressBarImage;

	private float progressBarInitialWidth;
	private float progressBarWidth;
	private Color progressBarImageColor;

	public delegate void NoParamsDelegator ();
	public static event NoParamsDelegator timeUpEvent;
	public static event NoParamsDelegator superComboEvent;
	public static event NoParamsDelegator comboEvent;

	void Awake () {
		progressBarImageColor = progressBarImage.color;
		progressBarInitialWidth = progressBarRT.sizeDelta.x;

		reset ();
	}

	void Update () {
		if(started){
			moveIt();
		}
	}

	private void updateBarPosition(float x) {
	    // Offset is proportional to total: with an initial width of 400 and total 50, x is 0.5 and
	    // the bar sits at -200.
	    float newX = -(x * progressBarInitialWidth);
		progressBarRT.anchoredPosition = new Vector2 (newX, progressBarRT.anchoredPosition.y);
	}

	public void reset() {
		speed = Config.progressBar_initialSpeed;
		started = false;
		total = 50;
		updateBarPosition(total / 100);
	}

	private void moveIt() {
		total = Mathf.Clamp(total + speed * Time.deltaTime, 0, 100);
		updateBarPosition(total / 100);
		if (total == 100f) {
			stop();
			timeUpEvent();
		}
	}

	/// <summary>
	/// Circular ease-out with t capped at d. For d 10 and t 5, t becomes -0.5 after scaling and
	/// shifting, giving b plus 0.866 times c.
	/// </summary>
	private float easeOutCirc (float t, float b , float c, int d) {
		if (t > d) t = d;
		t /= d;
		t--;
		return c * Mathf.Sqrt(1 - t * t) + b;
	}

	public void speedUP(int currentScore) {
		//current ,b init value ,c final value - initial, d prorate
		if(currentScore >= Config.progressBar_proratedLevels) {
			speed = speed +	Config.progressBar_increaseRatioAfterTop;
		}else {
			speed = easeOutCirc(currentScore , Config.progressBar_initialSpeed, Config.progressBar_maxSpeed - Config.progressBar_initialSpeed, Config.progressBar_proratedLevels);
		}
	}

	public IEnumerator timeReward(int itemsCount) {
		float inc = Config.progressBar_timeIncrease;
		bool combo = false;
		if(itemsCount >= Config.progressBar_comboPoints) {
			inc = Config.progressBar_comboIncrease;
			combo = true;
			if(itemsCount >= Config.progressBar_superComboPoints) {
				inc = Config.progressBar_superComboIncrease;
				superComboEvent();
			}else {
				comboEvent();
			}
		}

		// Applies the reward once per item, 0.2 s apart; every step uses the same combo-level
		// amount, with a yellow flash when combo is set.
		for (int i = 0; i < itemsCount; i++) {
			increase (inc, combo);
			yield return new WaitForSeconds(0.2f);
		}
	}

	public void increase(float extraTime, bool combo = false) {
		total = Mathf.Clamp(total - extraTime, 0, 100);
		Color bColor = Color.white;
		if(combo) { bColor = Color.yellow; }
		updateBarPosition(total / 100);
		StartCoroutine(temporalColor(bColor));
	}

	private IEnumerator temporalColor(Color color) {
		progressBarImage.color = color;
		yield return new WaitForSeconds(0.1f);
		progressBarImage.color = progressBarImageColor;
	}

	public void play() {
		started = true;
	}

	public void stop() {
		started = false;
	}
}
