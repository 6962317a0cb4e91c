/*
 * Turns count bytes of data, starting at offset, into a list of commands.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sellelio.Unity.Net.Client
{
    interface NetPackageHandler
    {
        List<ICommand> Put(byte[] data, int offset, int count);
    }
}
