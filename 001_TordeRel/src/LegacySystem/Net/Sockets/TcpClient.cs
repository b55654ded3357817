/*
 * Holds send and receive timeout values as plain settable integers.
 */
namespace LegacySystem.Net.Sockets
{
    public class TcpClient
    {
        public int SendTimeout { get; set; }
        public int ReceiveTimeout { get; set; }
    }
}
