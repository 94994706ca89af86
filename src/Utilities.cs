using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// PlayerPrefs keys and the MD5 used to verify saved values.
/// </summary>
public static class Utilities
{
	public const string moneyVerifyField = "moneyMd5";
	public const string playerCarVerifyField = "playerCarMd5";
	public const string animalKilledField = "animalKilled";
	public const string animalKilledVerifyField = "animalKilledMd5";
	public const string fullVersionField = "fullVersion";
	// Written only by Trial.BuyedFullVersion after a purchase.
	public const string fullVersionCode = "fv_9c41e7b2";

	public static string Md5Sum(string s)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
			return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
		}
	}
}
