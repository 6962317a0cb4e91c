/*
 * Exception that carries only a message and adds nothing to Exception.
 */
using System;

namespace Sellelio.Unity.Net.IO
{
    public class DicomDataException : Exception
    {
        public DicomDataException(string s) : base(s) { }
    }
}
