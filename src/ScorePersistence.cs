/*
 * Holds the best score as an ObscuredInt and reads or writes it through ObscuredPrefs under a
 * single key. save also flushes the prefs, and randomizeCryptoKeys re-encrypts the held value
 * under a new key.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScorePersistence
{
    //Score fields
    public ObscuredInt bestScore;
    

    // Default values in constructor
    public ScorePersistence()
    {   
        bestScore = 0;
    }

    public void resetScores()
    {    
        bestScore = 0;
    }

    public void load()
    {
        bestScore = ObscuredPrefs.GetInt("ScorePersistence_bestScore");
    }

    public void save()
    {
        ObscuredPrefs.SetInt("ScorePersistence_bestScore", bestScore);
        ObscuredPrefs.Save();
    }

    public void randomizeCryptoKeys()
    {
        bestScore.RandomizeCryptoKey();
    }
}
