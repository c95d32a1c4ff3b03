/*
 * Switches screens by toggling panel GameObjects. tutorialState, gameState and menuState set every
 * listed panel and leave only their own screen active, plus the game panel under the tutorial. The
 * other methods show or hide a single overlay and leave the rest as they are.
 */
using UnityEngine;

/*
 * Used Only for to deactive all the panels but the requested one
 */

public class PanelsManager : MonoBehaviour {

	public GameManager gameManager;
	public GameObject menuPanel;
	public GameObject gamePanel;
	public GameObject pausePanel;

	public GameObject gameOverPanel;
	public PanelPopup gameOverPanelPopup;
	public GameObject aboutPanel;
	public GameObject settingsPanel;
	public GameObject ratePanel;
	public GameObject tutorialPanel;

	void Awake () {
		
	}

	public void pauseState() {
  		pausePanel.SetActive(true);
	}

	public void pauseOffState() {
 	 	// pauseState only shows the overlay; the melody is restarted here, when leaving pause.
 	 	gameManager.audioManager.playMelody ();
  		pausePanel.SetActive(false);
	}

	public void tutorialState() {
		tutorialPanel.SetActive(true);
		// The tutorial is shown on top of an active game panel, so both stay on.
		gamePanel.SetActive(true);
		aboutPanel.SetActive(false);
		menuPanel.SetActive(false);
		pausePanel.SetActive(false);
		gameOverPanel.SetActive(false);
		ratePanel.SetActive(false);
		settingsPanel.SetActive(false);
	}

	public void gameState() {
		gamePanel.SetActive(true);
		tutorialPanel.SetActive(false);
		aboutPanel.SetActive(false);
		menuPanel.SetActive(false);
		pausePanel.SetActive(false);
		gameOverPanel.SetActive(false);
		ratePanel.SetActive(false);
		settingsPanel.SetActive(false);
	}

	public void aboutState() {
		aboutPanel.SetActive(true);
	}

	public void menuState () {
		menuPanel.SetActive(true);
		tutorialPanel.SetActive(false);
		aboutPanel.SetActive(false);
		gamePanel.SetActive(false);
		pausePanel.SetActive(false);
		gameOverPanel.SetActive(false);
		ratePanel.SetActive(false);
		settingsPanel.SetActive(false);
	}

	public void ratePanelCloseState() {
		ratePanel.SetActive(false);
	}

	public void ratePanelState() {
		ratePanel.SetActive(true);
	}

	public void gameOverState() {
		gameOverPanel.SetActive(true);
	}
	
	public void settingsPanelState() {
		settingsPanel.SetActive(true);
	}
	
}
