// Stand-in for the SimplerAES helper script: AES (System.Security.Cryptography) with this project's own
// key and IV; the cipher text is base64.
using System;
using System.Security.Cryptography;
using System.Text;

public class SimplerAES
{
	static readonly byte[] Key = Convert.FromBase64String("86v2GkS4fGhMM32F6/dX9kaz7DW1j0g0Zfe/pvMxOsA=");
	static readonly byte[] IV = Convert.FromBase64String("3RuXv8wHO/Gf0X2I9148ng==");

	public string Encrypt(string text)
	{
		using (Aes aes = Aes.Create()) { aes.Key = Key; return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), IV)); }
	}

	public string Decrypt(string text)
	{
		using (Aes aes = Aes.Create()) { aes.Key = Key; return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), IV)); }
	}
}
