/*
 * Exception carrying only a message; DynamicBuffer throws it when a read asks for more bytes than
 * are readable.
 */
using System;

namespace Sellelio.Unity.Net.IO
{
    public class OutOfBoundsException : Exception {
        public OutOfBoundsException(string s) : base(s)
        {

        }
    }
}
