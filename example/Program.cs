// Starts the game as the phone does: the start scene, then the player's console (standard input, or the script file given).
using System;
using System.IO;
using UnityEngine.StandIn;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            StartScene.Build();
            using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
                PlayerConsole.Run(input, Console.Out);
        }
    }
}
