/*
 * Encrypts and decrypts strings and whole files with AES-256 in CBC mode, keyed from a SHA-256
 * hash of a password string. Encrypt puts 4 random bytes from GetRandomBytes in front of the UTF-8
 * text, passes the result through AES_Encrypt and returns Base64. Decrypt reverses those steps and
 * drops the first 4 bytes. AES_Encrypt and AES_Decrypt derive the key and IV the same way, so
 * equal password bytes give equal keys on both sides. The file methods skip the random prefix.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class EnDec {

	public EnDec(){
	}

	public byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes){
		byte[] encryptedBytes = null;
		
		// Replace with the application's own salt.
		// The salt bytes must be at least 8 bytes.
		byte[] saltBytes = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
		
		using (MemoryStream ms = new MemoryStream())
		{
			using (RijndaelManaged AES = new RijndaelManaged())
			{
				AES.KeySize = 256;
				AES.BlockSize = 128;
				
				// PBKDF2 with 1000 iterations yields one continuous byte stream: the first
				// GetBytes call takes 32 key bytes (256/8) and the second takes the next 16 IV
				// bytes (128/8). Changing this order in only one of the two methods would break
				// decryption.
				var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
				AES.Key = key.GetBytes(AES.KeySize / 8);
				AES.IV = key.GetBytes(AES.BlockSize / 8);
				
				AES.Mode = CipherMode.CBC;
				
				// Close flushes the padded final block into ms before ToArray reads it. For
				// example, 9 input bytes come out as one 16-byte block.
				using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
				{
					cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
					cs.Close();
				}
				encryptedBytes = ms.ToArray();
			}
		}
		
		return encryptedBytes;
	}
	
	public byte[] AES_Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes){
		byte[] decryptedBytes = null;
		
		// Replace with the application's own salt.
		// The salt bytes must be at least 8 bytes.
		byte[] saltBytes = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
		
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
				
				// Close strips the padding; a wrong password usually fails the padding check here
				// and throws.
				using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
				{
					cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
					cs.Close();
				}
				decryptedBytes = ms.ToArray();
			}
		}
		
		return decryptedBytes;
	}
	
	public string Encrypt(string text, string pwd){
		// Get the bytes of the string
		byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes(text);
		byte[] encryptedBytes = null;
		
		byte[] passwordBytes = Encoding.UTF8.GetBytes(pwd);
		// Hashing makes the AES password input always 32 bytes, whatever the length of pwd.
		passwordBytes = SHA256.Create().ComputeHash(passwordBytes);
		
		// Key and IV are fixed for a given password, so this random prefix makes repeated
		// encryptions of the same text differ.
		byte[] rndBytes = GetRandomBytes();
		byte[] saltedBytes = new byte[rndBytes.Length + bytesToBeEncrypted.Length];
		
		for(int i=0; i<rndBytes.Length; i++)
		{
			saltedBytes[i] = rndBytes[i];
		}
		for(int i=0; i<bytesToBeEncrypted.Length; i++)
		{
			saltedBytes[i + rndBytes.Length] = bytesToBeEncrypted[i];
		}
		
		encryptedBytes = AES_Encrypt(saltedBytes, passwordBytes);
		
		// For example, 9 plaintext bytes give 16 cipher bytes, which become 24 Base64 characters.
		return Convert.ToBase64String(encryptedBytes);
	}
	
	public string Decrypt(string encryptedText, string pwd){
		// Input that is not valid Base64 throws a FormatException here.
		byte[] bytesToBeDecrypted = Convert.FromBase64String(encryptedText);
		
		byte[] passwordBytes = Encoding.UTF8.GetBytes(pwd);
		passwordBytes = SHA256.Create().ComputeHash(passwordBytes);
		
		byte[] bytesDecrypted = AES_Decrypt(bytesToBeDecrypted, passwordBytes);
		// Must equal _saltSize in GetRandomBytes. Decrypted output shorter than 4 bytes gives a
		// negative array size below, which throws.
		int saltLength = 4;
		
		byte[] textBytes = new byte[bytesDecrypted.Length - saltLength];
		
		for(int i=saltLength; i<bytesDecrypted.Length; i++)
		{
			textBytes[i - saltLength] = bytesDecrypted[i];
		}
		
		return Encoding.UTF8.GetString(textBytes);
	}
	
	/// <summary>
	/// Reads the whole file into memory and encrypts it without the random prefix; DecryptFile
	/// mirrors this and overwrites the original path.
	/// </summary>
	public void EncryptFile(){
		string file = @"C:\SampleFile.DLL";
		string pwd = "PASSWORD_PLACEHOLDER";
		
		// Read the file into a byte array
		byte[] bytesToBeEncrypted = File.ReadAllBytes(file);
		byte[] encryptedBytes = null;
		
		// Hash the password with SHA256
		byte[] passwordBytes = Encoding.UTF8.GetBytes(pwd);
		passwordBytes = SHA256.Create().ComputeHash(passwordBytes);
		
		encryptedBytes = AES_Encrypt(bytesToBeEncrypted, passwordBytes);
		
		string encrfile = @"C:\SampleFileEncrypted.DLL";
		File.WriteAllBytes(encrfile, encryptedBytes);
	}
	
	public void DecryptFile(){
		string file = @"C:\SampleFileEncrypted.DLL";
		string pwd = "PASSWORD_PLACEHOLDER";
		
		// Read the file into a byte array
		byte[] bytesToBeDecrypted = File.ReadAllBytes(file);
		byte[] passwordBytes = Encoding.UTF8.GetBytes(pwd);
		
		passwordBytes = SHA256.Create().ComputeHash(passwordBytes);
		
		byte[] bytesDecrypted = AES_Decrypt(bytesToBeDecrypted, passwordBytes);
		
		string file1 = @"C:\SampleFile.DLL";
		File.WriteAllBytes(file1, bytesDecrypted);
	}
	
	public byte[] GetRandomBytes()
	{
		int _saltSize = 4;
		byte[] ba = new byte[_saltSize];
		RandomNumberGenerator.Create().GetBytes(ba);
		return ba;
	}
}
