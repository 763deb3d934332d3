/*
 * Names seven driver type kinds, 0 to 6; Bundle is 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EBradburyDriverTypeNames
    {
        Bundle,
        Firmware,
        Bios,
        Application,
        Application2,
        Driver,
        IsvDriver
    }
}
