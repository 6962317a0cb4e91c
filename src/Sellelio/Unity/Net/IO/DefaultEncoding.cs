/*
 * The text encoding buffers use when none is given: UTF-8.
 */
using System.Text;

namespace Sellelio.Unity.Net.IO
{
    public static class DefaultEncoding
    {
        public static readonly Encoding Default = Encoding.UTF8;
    }
}
