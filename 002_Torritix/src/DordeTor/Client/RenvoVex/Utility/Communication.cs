/*
 * Models a request as a type string plus two lists of key/value string pairs, one for the
 * request's arguments and one for its response.
 */
using System.Collections.Generic;


namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    public sealed class ClientRequest
    {
        public string RequestType { get; set; }
        public List<Arguments> RequestArguments { get; set; }

        public List<Arguments> Response { get; set; }
    }

    public sealed class Arguments
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
