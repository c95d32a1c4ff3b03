// Stand-in for the Anti-Cheat Toolkit's obscured types and prefs (paid, not served): each value is
// kept in memory XORed with a key, and ObscuredPrefs keep names and values hidden under CryptoKey
// in PlayerPrefs, so they read back only with the same key.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    static class Obscurer
    {
        static readonly System.Random random = new System.Random();

        internal static int newKey() { return random.Next(1, int.MaxValue); }

        internal static string xor(string value, string key)
        {
            return value == null ? null : new string(value.Select((c, i) => (char)(c ^ key[i % key.Length])).ToArray());
        }
    }

    public struct ObscuredInt
    {
        static int cryptoKey = 444444;
        int key, hidden;

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

        public void RandomizeCryptoKey()
        {
            int value = this;
            key = Obscurer.newKey();
            hidden = value ^ key;
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { key = cryptoKey, hidden = value ^ cryptoKey }; }
        public static implicit operator int(ObscuredInt o) { return o.hidden ^ o.key; }
        public static ObscuredInt operator ++(ObscuredInt o) { return (int)o + 1; }
        public override string ToString() { return ((int)this).ToString(); }
    }

    public struct ObscuredFloat
    {
        static int cryptoKey = 230887;
        int key, hidden;

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

        public void RandomizeCryptoKey()
        {
            float value = this;
            key = Obscurer.newKey();
            hidden = BitConverter.SingleToInt32Bits(value) ^ key;
        }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { key = cryptoKey, hidden = BitConverter.SingleToInt32Bits(value) ^ cryptoKey }; }
        public static implicit operator float(ObscuredFloat o) { return BitConverter.Int32BitsToSingle(o.hidden ^ o.key); }
        public override string ToString() { return ((float)this).ToString(); }
    }

    public struct ObscuredBool
    {
        static int cryptoKey = 215;
        int key, hidden;

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

        public void RandomizeCryptoKey()
        {
            bool value = this;
            key = Obscurer.newKey();
            hidden = (value ? 1 : 0) ^ key;
        }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { key = cryptoKey, hidden = (value ? 1 : 0) ^ cryptoKey }; }
        public static implicit operator bool(ObscuredBool o) { return (o.hidden ^ o.key) == 1; }
        public override string ToString() { return ((bool)this).ToString(); }
    }

    public struct ObscuredString
    {
        static string cryptoKey = "4441";
        string key, hidden;

        public static void SetNewCryptoKey(string newKey) { cryptoKey = newKey; }

        public void RandomizeCryptoKey()
        {
            string value = this;
            key = Obscurer.newKey().ToString();
            hidden = Obscurer.xor(value, key);
        }

        public static implicit operator ObscuredString(string value) { return new ObscuredString { key = cryptoKey, hidden = Obscurer.xor(value, cryptoKey) }; }
        public static implicit operator string(ObscuredString o) { return Obscurer.xor(o.hidden, o.key); }
        public override string ToString() { return this; }
    }

    public struct ObscuredVector2
    {
        /// <summary>
        /// The key is ignored in this stub, unlike the toolkit's ObscuredVector2, whose
        /// SetNewCryptoKey sets the key used for new values.
        /// </summary>
        public static void SetNewCryptoKey(int newKey) { }
    }

    public struct ObscuredVector3
    {
        /// <summary>
        /// The key is ignored here as well, while the toolkit's ObscuredVector3 sets its key.
        /// </summary>
        public static void SetNewCryptoKey(int newKey) { }
    }

    public static class ObscuredPrefs
    {
        public static string CryptoKey = "e806f6";

        static string hide(string text) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(Obscurer.xor(text, CryptoKey))); }
        static string show(string text) { return Obscurer.xor(Encoding.UTF8.GetString(Convert.FromBase64String(text)), CryptoKey); }

        static string get(string key) { return HasKey(key) ? show(PlayerPrefs.GetString(hide(key))) : null; }
        static void set(string key, string value) { PlayerPrefs.SetString(hide(key), hide(value)); }

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(hide(key)); }
        public static void Save() { PlayerPrefs.Save(); }

        public static int GetInt(string key) { int v; return int.TryParse(get(key), out v) ? v : 0; }
        public static void SetInt(string key, int value) { set(key, value.ToString()); }
        public static bool GetBool(string key) { return get(key) == "1"; }
        public static void SetBool(string key, bool value) { set(key, value ? "1" : "0"); }
        public static string GetString(string key) { return get(key) ?? ""; }
        public static void SetString(string key, string value) { set(key, value); }
    }
}
