using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: plays Unity's part. Registers the scenes, loads Splash and runs frames; typed
    /// commands on standard input play the player.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            Scenes.Start();
            Player player = new Player(Console.Out);
            Console.WriteLine("Type help for the commands.");
            string line;
            while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!player.Do(line))
                {
                    break;
                }
            }
            return 0;
        }
    }
}
