/*
 * Wraps one AES-128 CBC cipher with PKCS7 padding, whose key and IV are fixed at construction, to
 * turn UTF-8 strings into Base64 ciphertext and back. Every constructor ends in _create, which
 * applies the settings and then the key and IV; Encrypt and Decrypt then reuse that state for
 * every call.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class Aes
{
    /// <summary>
    /// 128 bit encryption
    /// </summary>
    private const int CHUNK_SIZE = 128;

    /// <summary>
    /// RijndaelManaged object used to encrypt the data.
    /// </summary>
    private RijndaelManaged rijndael = new RijndaelManaged();

    public Aes(string base64key, string base64iv)
    {
        _create( Convert.FromBase64String(base64key), Convert.FromBase64String(base64iv));            
    }

    public Aes(byte[] key, byte[] iv)
    {
        _create(key, iv);
    }
	
	public Aes()
	{		
		// Copies at most 16 bytes of the platform secret; a shorter secret leaves the remaining
		// key bytes zero.
		byte[] systemSecretKey = OSPlatform.instance.GetSystemSecretKey();
		// 원래 Alg는 16바이트 처리
		byte[] key = new byte[16];
		
		Array.Copy( systemSecretKey, key, Mathf.Min(key.Length, systemSecretKey.Length));
		
		// The random IV is kept only inside this instance, so its output decrypts only through the
		// same object.
		byte[] iv = new byte[16];
		RandomNumberGenerator.Create().GetBytes(iv);
		
		_create(key, iv);
	}
	
	/// <summary>
	/// Encoding used for string/byte array conversion.
	/// </summary>
	private static Encoding encoding = Encoding.UTF8;

    /// <summary>
    /// Initializes the rijndael object with the necessary values.
    /// </summary>
    private void InitializeRijndael()
    {
        rijndael.Mode = CipherMode.CBC;
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.KeySize = CHUNK_SIZE;
        rijndael.BlockSize = CHUNK_SIZE;
    }
		
    private void _create(byte[] key, byte[] iv)
    {
        // Settings come first because changing KeySize on the cipher discards a key already
        // assigned.
        InitializeRijndael();
        rijndael.Key = key;
        rijndael.IV = iv;
    }

    public string Encrypt(string cipherText)
    {
        // Null or empty input yields null rather than an encrypted empty string.
        if (string.IsNullOrEmpty(cipherText))
        {
            return null;
        }

        var encryptor = rijndael.CreateEncryptor();
        byte[] encryptedValue = encoding.GetBytes(cipherText);
        var encodedBytes = encryptor.TransformFinalBlock(encryptedValue, 0, encryptedValue.Length);
        return Convert.ToBase64String(encodedBytes);
    }

    public string Decrypt(string encryptedString)
    {
        if (string.IsNullOrEmpty(encryptedString))
        {
            return null;
        }

		string ret;
		
		try
		{
	        var decryptor = rijndael.CreateDecryptor();
	        byte[] base64DecodedValue = Convert.FromBase64String(encryptedString);
	        var decodedBytes = decryptor.TransformFinalBlock(base64DecodedValue, 0, base64DecodedValue.Length);
	        ret = encoding.GetString( decodedBytes );
		} catch {
			if(Glocalization.instance.spec.isTestLogFile)
			{				
				LogFile.instance.WriteLog("Decrypt Error : "+encryptedString);
			}
			
			if( Glocalization.instance.spec.isDebugLog ) Debug.Log("************Decryption Error!!************");
			
			Loading.ReleaseObject();
			
			RebootApplicationPopup.Create();
			
			ret = "error";
		}
		
        return ret;
    }
}
