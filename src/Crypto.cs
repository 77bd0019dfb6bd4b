/*
 * Turns strings into hex digests: an unkeyed MD5 of the UTF-8 text written as lowercase hex, and
 * an HMAC-SHA512 keyed with the UTF-8 bytes of a key and written as uppercase hex by ByteToString.
 */
using System.Security.Cryptography;
using System.Text;
using System;

public class Crypto
{
	public static string genHashMD5(string toHash)
	{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] inputBytes = Encoding.UTF8.GetBytes(toHash);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2").ToLower());
        }
		return sb.ToString();
	}
	
	public static string genHashSHA512(string message, string key)
	{
		byte[] keyByte = Encoding.UTF8.GetBytes(key);
		HMACSHA512 hmacsha512 = new HMACSHA512(keyByte);
		
		byte[] messageBytes = Encoding.UTF8.GetBytes(message);
		byte[] hashmessage = hmacsha512.ComputeHash(messageBytes);
		
		return ByteToString(hashmessage);
	}
	
	public static string ByteToString(byte[] buff)
	{
		string sbinary = "";

		for (int i = 0; i < buff.Length; i++)
		{
		    // "X2" gives two uppercase hex digits per byte, so a 64-byte HMAC becomes 128
		    // characters.
		    sbinary += buff[i].ToString("X2");
		}
		return sbinary;
	}
}
