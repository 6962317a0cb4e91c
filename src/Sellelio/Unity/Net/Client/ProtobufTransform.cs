/*
 * Builds a command from a stream, chosen by the command's hash code.
 */
using System.IO;

namespace Sellelio.Unity.Net.Client
{
    public interface ProtobufTransform
    {
        ICommand Transform(int hashcodeCommand, Stream stream);
    }
}
