/*
 * Encode turns the value into UTF-8 bytes, XORs them with the bytes of its own key and writes them
 * as lowercase hex; Decode parses the hex and applies the same mask.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps values in PlayerPrefs; Encode stores a value masked with its key and Decode reads it back.
/// </summary>
public static class StorageManager
{
    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string ToJson(object obj)
    {
        return JsonUtility.ToJson(obj);
    }

    public static void Encode(string key, string value)
    {
        var bytes = Mask(key, Encoding.UTF8.GetBytes(value));
        var hex = new StringBuilder(bytes.Length * 2);
        foreach (var b in bytes)
            hex.Append(b.ToString("x2"));
        PlayerPrefs.SetString(key, hex.ToString());
    }

    public static string Decode(string key)
    {
        var hex = PlayerPrefs.GetString(key);
        // Two hex digits per byte, as Encode wrote them.
        var bytes = new byte[hex.Length / 2];
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] = System.Convert.ToByte(hex.Substring(i * 2, 2), 16);
        return Encoding.UTF8.GetString(Mask(key, bytes));
    }

    private static byte[] Mask(string key, byte[] data)
    {
        var keyBytes = Encoding.UTF8.GetBytes(key);
        // The key repeats over the data: with a 3-byte key, data byte 4 uses key byte 1 (4 % 3).
        // XOR applied twice restores the input, so one method serves both ways; it changes the
        // array in place.
        for (int i = 0; i < data.Length; i++)
            data[i] ^= keyBytes[i % keyBytes.Length];
        return data;
    }
}
