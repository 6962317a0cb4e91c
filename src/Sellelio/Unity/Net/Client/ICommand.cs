/*
 * A network command, given as an object, as bytes and with its MessageHead.
 */
using pb_message;

namespace Sellelio.Unity.Net.Client
{
    public interface ICommand
    {
        object ToObject();
        byte[] ToArray();
        MessageHead Head();
    }
}
