/*
 * Extends ProxyBase with a ProxySecretCode string, which the inherited ToString leaves out.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class ProxyDto : ProxyBase
    {
        public string ProxySecretCode { get; set; }
    }
}
