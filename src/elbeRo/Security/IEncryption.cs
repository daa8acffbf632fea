/*
 * Encrypts text with a secret and tries to decrypt it, returning a bool and the plain text through
 * an out parameter.
 */
namespace elbeRo.Security
{
	public interface IEncryption
	{
		string Encrypt(string plainText, string secret);
		bool TryDecrypt(string cipherText, string secret, out string plainText);
	}
}
