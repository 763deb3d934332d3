namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Interface for Encryption Decryption Class
    /// </summary>
    public interface IEncryptionDecryption
    {
        /// <summary>
        /// Generates a random secure key
        /// </summary>
        string GenerateRandomSecureKey();

        /// <summary>
        /// Encrypts the given string using the key and user key
        /// </summary>
        string EncryptString(string plainText, string key, string userKey = null);

        /// <summary>
        /// Decrypts the given string using the key and user key
        /// </summary>
        string DecryptString(string cipherText, string key, string userKey = null);

        /// <summary>
        /// Generates a GUID from the given value.
        /// </summary>
        /// <returns>Guid format</returns>
        string GenerateGuid(string value);
    }
}
