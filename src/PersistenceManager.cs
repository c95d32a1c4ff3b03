/*
 * Keeps one shared instance each of score, settings and game persistence in static fields. These
 * are created when the class initialises. Load, save and key-randomising calls are passed on to
 * all three. A setter replaces one instance, and later calls use the replacement.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public static class PersistenceManager{

    public static ScorePersistence scorePersistence = new ScorePersistence();
    public static SettingsPersistence settingsPersistence = new SettingsPersistence();
    public static GamePersistence gamePersistence = new GamePersistence();

    public static SettingsPersistence getSettingsPersistence(){
        return settingsPersistence;
    }

    public static ScorePersistence getScorePersistence(){
        return scorePersistence;
    }

    public static GamePersistence getGamePersistence(){
        return gamePersistence;
    }

	public static void setScorePersistence(ScorePersistence _scorePersistence){
		scorePersistence = _scorePersistence;
	}
	public static void setSettingsPersistence(SettingsPersistence _settingsPersistence){
		settingsPersistence = _settingsPersistence;
	}
	public static void setGamePersistence(GamePersistence _gamePersistence){
		gamePersistence = _gamePersistence;
	}
	
	/// <summary>
	/// Runs in score, settings, game order on whatever instances the fields currently hold.
	/// </summary>
	public static void loadData(){
		scorePersistence.load();
		settingsPersistence.load();
        gamePersistence.load();

	}
	public static void saveData(){
		scorePersistence.save();
		settingsPersistence.save();
        gamePersistence.save();
    }
    public static void randomizeCriticalCryptoKeys()
    {
        gamePersistence.randomizeCryptoKeys();
        settingsPersistence.randomizeCryptoKeys();
        scorePersistence.randomizeCryptoKeys();
    }
    /// <summary>
    /// Sets the process-wide keys for each obscured type and for the prefs store. Prefs are read
    /// back under whatever CryptoKey is current, so this needs to run before loadData and saveData.
    /// </summary>
    public static void applyCryptoKeys()
    {
        ObscuredInt.SetNewCryptoKey(12920167);
        ObscuredFloat.SetNewCryptoKey(76584985);
        ObscuredString.SetNewCryptoKey("854934");
        // CryptoKey is assigned as a property here, unlike the SetNewCryptoKey calls, and it
        // covers stored prefs rather than values held in memory.
        ObscuredPrefs.CryptoKey = "245129";
        ObscuredBool.SetNewCryptoKey(199);
        ObscuredVector2.SetNewCryptoKey(421235);
        ObscuredVector3.SetNewCryptoKey(847205);
    }

}
