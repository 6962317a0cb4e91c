/*
 * Wraps one integer in an immutable struct that only this assembly can create or read.
 */
using System.IO.Compression;
using System.Net.Sockets;
using UnityEngine;
using ProtoBuf;
using Cmd;
using Def;
using Data;
using UI;
using ICD;

namespace ProtoBuf
{
	public struct SubItemToken
	{
		internal readonly int value;
		internal SubItemToken(int value)
		{
			this.value = value;
		}
	}
}
