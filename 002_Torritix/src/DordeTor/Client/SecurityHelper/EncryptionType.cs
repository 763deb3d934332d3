/*
 * Encryption kinds; Unknown is set to 255, and the others count up from 0.
 */
namespace Torritix.DordeTor.Client.SecurityHelper
{
    public enum EncryptionType
    {
        Null,
        Rijndael128,
        Rijndael256,
        Unknown = 255
    }
}
