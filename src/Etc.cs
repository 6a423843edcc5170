/*
 * Shared helpers: cached number strings, a child search by name, orthographic camera sizing, and
 * password-based AES text encryption used by the save code. The static constructor builds the
 * number and meter strings once. EncryptText hashes the password with SHA-256, derives the AES key
 * and IV from that hash with Rfc2898DeriveBytes, encrypts in CBC mode and returns base64.
 * DecryptText runs the same steps in reverse.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Security.Cryptography;
using System.IO.Compression;

public static class Etc{

	static private byte[] saltBytes = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
	/// <summary>
	/// These caches cover values 0 to 2999 and 0 to 99999; the getters below clamp negative values
	/// to the first entry.
	/// </summary>
	static private string[] strNumber = new string[ 3000 ];
	static private string[] strMeter = new string[ 100000 ];

	static Etc()
	{
		for (int i = 0; i < strNumber.Length; i++) {
			strNumber[i] = i.ToString();
		}

		for (int i = 0; i < strMeter.Length; i++) {
			strMeter[i] = i.ToString() + "M";
		}
	}

	/// <summary>
	/// Example: -5 gives "0", 42 gives the cached "42", and 5000 logs a message and formats "5000"
	/// on the spot.
	/// </summary>
	public static string getStrNumber(int val)
	{
		if (val < 0) {
			return strNumber [0];
		} else if (val < strNumber.Length) {
			return strNumber [val];
		} 
		Debug.Log ("else getStrNumber");
		return val.ToString ();
	}

	public static string getStrMeter(int val)
	{
		if (val < 0) {
			return strMeter[0];
		} else if (val < strMeter.Length) {
			return strMeter [val];
		}

		Debug.Log ("else getStrMeter");
		return val.ToString () + "M";
	}

	public static GameObject getChildGameObject (GameObject fromGameObject, string withName) {		
		// The search includes the object itself and inactive children; it returns the first match
		// in component order, or null if none matches.
		Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>(true);
		int iLen = ts.Length;
		for (int i = 0; i < iLen; i++) {
			if (ts[i].gameObject.name == withName) return ts[i].gameObject ;
		}
		return null;
	}
    
	/// <summary>
	/// The scale is the larger of 720/width and 1280/height. For example, a 1080x2400 screen gives
	/// 0.667 and 0.533, so it uses 0.667 and the size is 0.667 times magnification.
	/// </summary>
	public static float setCameraSize( Camera c, float magnification )
	{
		float fRatioW = 720.0f / Screen.width;		//기본이 되는 pc모니터의 ratio
		float fRatioH = 1280.0f / Screen.height;		   //기본이 되는 pc모니터의 ratio

		float fFocusValue;
		if (fRatioW > fRatioH) {
			fFocusValue = fRatioW;							//가로값이 클수록
		} else {
			fFocusValue = fRatioH;							//세로값이 클 수록
		}

		c.orthographicSize = fFocusValue * magnification;


		return fFocusValue;
	}

	private static byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
	{
		byte[] encryptedBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (RijndaelManaged AES = new RijndaelManaged())
			{
				AES.KeySize = 256;
				AES.BlockSize = 128;

				// The key and IV come one after the other from the same derived stream (32 bytes,
				// then 16), so the same password always gives the same pair, which lets decryption
				// repeat it.
				var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
				AES.Key = key.GetBytes(AES.KeySize / 8);
				AES.IV = key.GetBytes(AES.BlockSize / 8);

				AES.Mode = CipherMode.CBC;

				using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
				{
					cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
					// Closing the stream writes the last padded block; without it, ms would lack
					// the final block.
					cs.Close();
				}
				encryptedBytes = ms.ToArray();
			}
		}

		return encryptedBytes;
	}

	private static byte[] AES_Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes)
	{
		byte[] decryptedBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (RijndaelManaged AES = new RijndaelManaged())
			{
				AES.KeySize = 256;
				AES.BlockSize = 128;
				
				var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
				AES.Key = key.GetBytes(AES.KeySize / 8);
				AES.IV = key.GetBytes(AES.BlockSize / 8);
				
				AES.Mode = CipherMode.CBC;
				
				using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
				{
					// A wrong password or damaged data normally throws when the stream closes and
					// checks padding, and LoadFromDisk catches that.
					cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
					cs.Close();
				}
				decryptedBytes = ms.ToArray();
			}
		}
		
		return decryptedBytes;
	}
	
	public static string EncryptText(string input, string password)
	{
		byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes(input);
		byte[] passwordBytes = Encoding.UTF8.GetBytes(password);

		// The password is turned into a fixed 32-byte hash before key derivation, whatever its
		// length.
		passwordBytes = SHA256.Create().ComputeHash(passwordBytes);

		byte[] bytesEncrypted = AES_Encrypt(bytesToBeEncrypted, passwordBytes);

		string result = Convert.ToBase64String(bytesEncrypted);

		return result;
	}
	
	public static string DecryptText(string input, string password)
	{
		// Text that is not base64 throws a FormatException here, before any decryption.
		byte[] bytesToBeDecrypted = Convert.FromBase64String(input);
		byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
		passwordBytes = SHA256.Create().ComputeHash(passwordBytes);
		
		byte[] bytesDecrypted = AES_Decrypt(bytesToBeDecrypted, passwordBytes);

		string result = Encoding.UTF8.GetString(bytesDecrypted);
		
		return result;
	}
}
