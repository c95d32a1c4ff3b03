/*
 * Holds game counters and flags as obscured values and moves them to and from ObscuredPrefs under
 * fixed keys. load overwrites all five fields. save writes all five and then flushes them to
 * storage.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GamePersistence {

    public ObscuredInt gamesPlayed;
    public ObscuredInt combos;
    public ObscuredInt superCombos;
    public ObscuredBool gameRated;
    public ObscuredBool helpDisplayed;

    public GamePersistence(){
        gameRated = false;
        gamesPlayed = 0;
        combos = 0;
        superCombos = 0;
        helpDisplayed = false;
	}

	/// <summary>
	/// gameRated and helpDisplayed are kept; only the three counters go back to zero.
	/// </summary>
	public void resetScores(){
		combos = 0;
        superCombos = 0;
        gamesPlayed = 0;
	}
	public void load(){

		gamesPlayed = ObscuredPrefs.GetInt("GamePersistence_gamesPlayed");
		combos = ObscuredPrefs.GetInt("GamePersistence_combos");
		superCombos = ObscuredPrefs.GetInt("GamePersistence_superCombos");
        gameRated = ObscuredPrefs.GetBool("GamePersistence_gameRated");
        helpDisplayed = ObscuredPrefs.GetBool("GamePersistence_helpDisplayed");

    }
    public void save(){
		ObscuredPrefs.SetInt ("GamePersistence_gamesPlayed",gamesPlayed);
		ObscuredPrefs.SetInt ("GamePersistence_combos",combos);
		ObscuredPrefs.SetInt ("GamePersistence_superCombos",superCombos);
		ObscuredPrefs.SetBool ("GamePersistence_gameRated",gameRated);
		ObscuredPrefs.SetBool ("GamePersistence_helpDisplayed",helpDisplayed);
        // Flushes the five writes above so they persist.
        ObscuredPrefs.Save();
    }
    public void randomizeCryptoKeys(){
        // Each call re-encrypts the held value under a new random key without changing the value
        // it reads as.
        combos.RandomizeCryptoKey();
        superCombos.RandomizeCryptoKey();
        gameRated.RandomizeCryptoKey();
        gamesPlayed.RandomizeCryptoKey();
        helpDisplayed.RandomizeCryptoKey();
    }

}
