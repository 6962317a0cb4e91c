/*
 * Encrypts strings to bytes and decrypts them back with a Rijndael cipher. Its key and IV are
 * derived once, in the constructor, from fixed key and salt bytes through PBKDF2 with 1000
 * iterations. EnData and DeData are the public entry points, and text passes through StreamWriter
 * and StreamReader in their default UTF-8 encoding.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class CEnData {	
	private RijndaelManaged rijndael;
	private readonly byte[] key = { 0, 0, 0, 0, 0, 0, 0, 0 };
	private readonly byte[] salt = { 0, 0, 0, 0, 0, 0, 0, 0 };

	public CEnData()
	{
		rijndael = new RijndaelManaged();
		
		Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(key , salt , 1000);
		
		// 32 bytes select a 256-bit key, and the next 16 bytes of the same derivation fit the
		// default 128-bit block as the IV.
		rijndael.Key = rfc.GetBytes(32);
		
		rijndael.IV = rfc.GetBytes(16);
	}
	
	public byte[] EnData( string data )
	{
		return EncryptData(data);
	}
	
	public string DeData(byte[] data)
	{
		return DecryptData(data);
	}

	/// <summary>
	/// 加密
	/// </summary>
	private byte[] EncryptData(String Source) {
		
		ICryptoTransform enTrans = rijndael.CreateEncryptor(rijndael.Key,
			rijndael.IV);
		
		using (MemoryStream ms = new MemoryStream()) {
			using (CryptoStream cs = new CryptoStream(ms, enTrans,
			                                          CryptoStreamMode.Write)) {
				using (StreamWriter sw = new StreamWriter(cs)) {
					sw.Write(Source);
				}
				// The array is read only after the writer is disposed, because closing the
				// CryptoStream flushes the final padded block.
				return ms.ToArray();
			}
		}
	}
	
	/// <summary>
	/// 解密
	/// </summary>
	private string DecryptData(byte[] Source) {
		ICryptoTransform deTrans = rijndael.CreateDecryptor(rijndael.Key,
			rijndael.IV);
	
		using (MemoryStream ms = new MemoryStream(Source)) {
			using (CryptoStream cs = new CryptoStream(ms, deTrans,
			                                          CryptoStreamMode.Read)) {
				using (StreamReader sr = new StreamReader(cs)) {
					string result = "";
					// A wrong key or corrupt input surfaces here while reading; it is logged and
					// empty text is returned, just as for an empty plaintext.
					try {
						result = sr.ReadToEnd();
					}catch(Exception e){
						Debug.LogWarning(e);
						return String.Empty;
					}					
					return result;
				}
			}
		}
	}
}
