/*
 * Holds one connection's client and POP3 endpoint details; -1 and empty strings mean unset.
 */
namespace Phalanx
{
    public class ConnectionInfo
    {
        public long UniqueNumber = -1;

        public string ClientHost = "";
        public int ClientPort = -1;
        public string Pop3Host = "";
        public int Pop3Port = -1;
        public string Pop3User = "";
    }
}
