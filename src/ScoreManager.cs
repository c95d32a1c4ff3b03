/*
 * Keeps the current score as an ObscuredInt and shows it in the score text. increaseScore adds
 * one, pulses the text and raises the best score in the ScorePersistence when the score passes it.
 * setPersistence supplies that object and refreshes the game-over texts. Saving happens elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScoreManager : MonoBehaviour {
    public GameObject scoreTextGameObject;
    public TextsManager textManager;
    public ScorePersistence persistence;

    public ObscuredInt score = 0;

    private void Awake()
    {
        reset();
    }

    public void reset()
    {
        score = 0;
        displayScore();
    }

    public void animateScore()
    {
        // Scales up to 1.3 over 0.1 seconds and ping-pongs back once.
        LeanTween.scale(scoreTextGameObject, new Vector3( 1.3f, 1.3f, 1f), 0.1f).setLoopPingPong(1);
        
    }

    /// <summary>
    /// Returns true whenever the new score strictly exceeds the stored best, which then becomes the
    /// score. Example: with best 10, reaching 11 and 12 both return true, while reaching 10 returns
    /// false.
    /// </summary>
    public ObscuredBool increaseScore()
    {
        ObscuredBool isNewScore = false;

        score++;
        animateScore();

        if(score > persistence.bestScore)
        {
            persistence.bestScore = score;
            isNewScore = true;
        }

        displayScore();

        return isNewScore;
    }

    private void displayScore()
    {
        textManager.textScoreNumber.text = score.ToString(); 
    }

    public void updateGameOverValues()
    {
        textManager.textGameOverBestScore.text = persistence.bestScore.ToString();
        textManager.textGameOverScore.text = score.ToString();
    }

    public void setPersistence(ScorePersistence _persistence)
    {
        persistence = _persistence;
        updateGameOverValues();
        displayScore();
        
    }
}
