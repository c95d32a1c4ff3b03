/*
 * Holds the sound flags, the ads-removed flag and the locale as obscured values, persisted through
 * ObscuredPrefs under keys prefixed "SettingsPersistence_". The constructor and load share the
 * same defaults: sounds on, ads not removed, and locale I18n.Locales["None"].
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SettingsPersistence
{
    //Setting fields
    public ObscuredBool soundMelody;
    public ObscuredBool soundFX;
    public ObscuredBool soundAll;
    public ObscuredBool adsRemoved;
    public ObscuredString locale;


    public SettingsPersistence()
    {
        soundAll = true;
        soundMelody = true;
        soundFX = true;
        adsRemoved = false;        
        this.locale = I18n.Locales["None"];

    }

    public void load()
    {
        // adsRemoved has no HasKey check, so when it was never saved it takes GetBool's own
        // default.
        adsRemoved = ObscuredPrefs.GetBool("SettingsPersistence_adsRemoved");
        // Each sound flag falls back to true when no value has been saved for it.
        soundAll = ObscuredPrefs.HasKey("SettingsPersistence_soundAll") ? ObscuredPrefs.GetBool("SettingsPersistence_soundAll") : true;
        soundMelody = ObscuredPrefs.HasKey("SettingsPersistence_soundMelody") ? ObscuredPrefs.GetBool("SettingsPersistence_soundMelody") : true;
        soundFX = ObscuredPrefs.HasKey("SettingsPersistence_soundFX") ? ObscuredPrefs.GetBool("SettingsPersistence_soundFX") : true;
        locale = ObscuredPrefs.HasKey("SettingsPersistence_locale") ? ObscuredPrefs.GetString("SettingsPersistence_locale") : I18n.Locales["None"];
        
    }

    public void save()
    {
        ObscuredPrefs.SetBool("SettingsPersistence_soundAll", soundAll);
        ObscuredPrefs.SetBool("SettingsPersistence_soundMelody", soundMelody);
        ObscuredPrefs.SetBool("SettingsPersistence_soundFX", soundFX);
        ObscuredPrefs.SetBool("SettingsPersistence_adsRemoved", adsRemoved);
        ObscuredPrefs.SetString("SettingsPersistence_locale", locale);
        // The prefs are flushed once, after all five writes.
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Gives each value a new crypto key while keeping the value it holds.
    /// </summary>
    public void randomizeCryptoKeys()
    {
        soundAll.RandomizeCryptoKey();
        soundMelody.RandomizeCryptoKey();
        soundFX.RandomizeCryptoKey();
        adsRemoved.RandomizeCryptoKey();
        locale.RandomizeCryptoKey();
    }
}
