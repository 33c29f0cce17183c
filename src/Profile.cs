using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// A player's saved game: coins, the ints and high scores that GameState stores, under the
/// device's UDID. It is written encrypted with AES; the IV leads the encrypted bytes.
/// </summary>
public class Profile
{
    public class HighScore
    {
        public string board;
        public string name;
        public int score;
        public int rank;
    }

    private static readonly byte[] s_key = Encoding.ASCII.GetBytes("gift-profile-key-0123456789abcde");
    private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

    public string UDID;
    public int Coins;
    public Dictionary<string, int> ints = new Dictionary<string, int>();
    public List<HighScore> highScores = new List<HighScore>();

    public Profile(string udid)
    {
        UDID = udid;
    }

    public void WriteToStreamAndEncrypt(Stream stream)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = s_key;
            stream.Write(aes.IV);
            stream.Write(aes.EncryptCbc(JsonSerializer.SerializeToUtf8Bytes(this, s_options), aes.IV));
        }
    }

    /// <summary>
    /// Reads a profile that WriteToStreamAndEncrypt wrote, or a plain one when decrypt is false.
    /// </summary>
    public static Profile ReadFromStream(Stream stream, bool decrypt)
    {
        MemoryStream memoryStream = new MemoryStream();
        stream.CopyTo(memoryStream);
        byte[] data = memoryStream.ToArray();
        if (decrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = s_key;
                data = aes.DecryptCbc(data[16..], data[..16]);
            }
        }
        return JsonSerializer.Deserialize<Profile>(data, s_options);
    }

    /// <summary>
    /// Saves the profile, encrypted, to the game's saved data under its UDID.
    /// </summary>
    public void Save()
    {
        using (FileStream stream = File.Create(PathOf(UDID)))
        {
            WriteToStreamAndEncrypt(stream);
        }
    }

    /// <summary>
    /// The profile saved under the UDID, or null when there is none.
    /// </summary>
    public static Profile Load(string udid, bool decrypt)
    {
        string path = PathOf(udid);
        if (!File.Exists(path))
        {
            return null;
        }
        using (FileStream stream = File.OpenRead(path))
        {
            return ReadFromStream(stream, decrypt);
        }
    }

    private static string PathOf(string udid)
    {
        return Path.Combine(Application.persistentDataPath, udid + ".profile");
    }
}
