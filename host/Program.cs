using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: plays Unity's part. Registers the scenes, loads Splash and runs frames; typed
    /// commands on standard input play the player. `Host [SCENE]` starts in that scene instead.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            if (args.Length > 0)
            {
                // A scene named on the command line is played directly, as the editor plays an open scene.
                UnityEngine.SceneManagement.SceneManager.LoadScene(args[0]);
                Engine.Step();
            }
            else
            {
                Scenes.Start();
            }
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
