using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// One save kept as a text under a PlayerPrefs key, with a checksum of that text, keyed by the
/// encryption key, kept beside it under key + "/Checksum". A text changed outside the game no
/// longer matches its checksum and reads as corrupted until it is written again.
/// </summary>
public class WSPlayerPrefs
{
    private const string ChecksumSuffix = "/Checksum";

    private string mKey;
    private readonly byte[] mEncryptionKey;

    /// <summary>
    /// Without an encryption key the checksum is keyed by an empty key.
    /// </summary>
    public WSPlayerPrefs(string key)
        : this(key, new byte[0])
    {
    }

    public WSPlayerPrefs(string key, byte[] encryptionKey)
    {
        mKey = key;
        mEncryptionKey = encryptionKey;
    }

    /// <summary>
    /// The stored text, or null when nothing is stored under the key.
    /// </summary>
    public string Data
    {
        get
        {
            return PlayerPrefs.HasKey(mKey) ? PlayerPrefs.GetString(mKey) : null;
        }
        set
        {
            PlayerPrefs.SetString(mKey, value);
            PlayerPrefs.SetString(mKey + ChecksumSuffix, Checksum(value));
        }
    }

    public bool IsCorrupted
    {
        get
        {
            return PlayerPrefs.HasKey(mKey) && PlayerPrefs.GetString(mKey + ChecksumSuffix) != Checksum(PlayerPrefs.GetString(mKey));
        }
    }

    /// <summary>
    /// Moves the stored text and its checksum, as they are, to newKey; later reads and writes use
    /// newKey.
    /// </summary>
    public void Move(string newKey)
    {
        if (PlayerPrefs.HasKey(mKey) && newKey != mKey)
        {
            PlayerPrefs.SetString(newKey, PlayerPrefs.GetString(mKey));
            PlayerPrefs.SetString(newKey + ChecksumSuffix, PlayerPrefs.GetString(mKey + ChecksumSuffix));
            Delete();
        }
        mKey = newKey;
    }

    public void Delete()
    {
        PlayerPrefs.DeleteKey(mKey);
        PlayerPrefs.DeleteKey(mKey + ChecksumSuffix);
    }

    private string Checksum(string text)
    {
        using (HMACSHA256 hmac = new HMACSHA256(mEncryptionKey))
        {
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }
}
