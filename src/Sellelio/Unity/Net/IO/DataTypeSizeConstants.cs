/*
 * Byte sizes of primitive types, used by DynamicBuffer's reads to check bounds and to advance the
 * reader index.
 */
namespace Sellelio.Unity.Net.IO
{
    public class DataTypeSizeConstants
    {
        public static int BYTE = sizeof(byte);
        public static int SHORT = sizeof(short);
        public static int INTEGER = sizeof(int);
        public static int LONG = sizeof(long);
        public static int FLOAT = sizeof(float);
        public static int DOUBLE = sizeof(double);
    }
}
