/*
 * Stores each value as base64 of a 12-byte random nonce, a 16-byte AES-GCM tag and the ciphertext,
 * with the key's UTF-8 bytes as associated data. GetString reverses this and returns false instead
 * of throwing when the stored text is missing, not base64, too short, or fails the tag check. The
 * int methods go through the string ones as decimal text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps values in PlayerPrefs under their own keys, encrypted and sealed to the key, so a value
/// written as plain text or moved from another key can't be read back.
/// </summary>
public class EncryptedPlayerPrefs
{
	public static readonly EncryptedPlayerPrefs Prefs = new EncryptedPlayerPrefs();
	
	/// <summary>
	/// SHA-256 gives 32 bytes, so AES-GCM runs with a 256-bit key, the same on every run.
	/// </summary>
	readonly byte[] secret = SHA256.HashData(Encoding.UTF8.GetBytes("Tennis.EncryptedPlayerPrefs"));
	
	public void SetString(string key, string value)
	{
		byte[] plain = Encoding.UTF8.GetBytes(value);
		// For example, "hello" (5 bytes) takes 12 + 16 + 5 = 33 bytes.
		byte[] sealedValue = new byte[12 + 16 + plain.Length];
		// A fresh nonce on every write, so saving the same value twice stores different text.
		RandomNumberGenerator.Fill(sealedValue.AsSpan(0, 12));
		using (AesGcm aes = new AesGcm(secret, 16))
		{
			aes.Encrypt(sealedValue.AsSpan(0, 12), plain, sealedValue.AsSpan(28), sealedValue.AsSpan(12, 16), Encoding.UTF8.GetBytes(key));
		}
		PlayerPrefs.SetString(key, Convert.ToBase64String(sealedValue));
	}
	
	public void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}
	
	public bool GetString(string key, out string value)
	{
		value = null;
		try
		{
			// A missing key gives "" and so an empty array, which the length check turns into
			// false.
			byte[] sealedValue = Convert.FromBase64String(PlayerPrefs.GetString(key, ""));
			if (sealedValue.Length < 28)
				return false;
			byte[] plain = new byte[sealedValue.Length - 28];
			using (AesGcm aes = new AesGcm(secret, 16))
			{
				aes.Decrypt(sealedValue.AsSpan(0, 12), sealedValue.AsSpan(28), sealedValue.AsSpan(12, 16), plain, Encoding.UTF8.GetBytes(key));
			}
			value = Encoding.UTF8.GetString(plain);
			return true;
		}
		catch (FormatException) { return false; }
		catch (CryptographicException) { return false; }
	}
	
	public bool GetInt(string key, out int value)
	{
		string text;
		value = 0;
		return GetString(key, out text) && int.TryParse(text, out value);
	}
	
	public void Save()
	{
		PlayerPrefs.Save();
	}
}
