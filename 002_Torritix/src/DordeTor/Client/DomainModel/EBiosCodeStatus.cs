/*
 * Names four BIOS password states 0 to 3; Unknown is 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EBiosCodeStatus
    {
        Unknown,
        PasswordSet,
        PasswordNotSet,
        NotApplicable,
    }
}
