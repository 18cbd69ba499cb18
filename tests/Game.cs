/*
 * Gives each test a fresh temporary data folder, named by GAME_DATA_PATH, resets the engine, seeds
 * randomness with 1 and registers the scenes, then passes command strings one by one to a Player
 * that writes what it shows to Screen. Dispose resets the engine again and deletes the folder with
 * everything in it. The assembly attribute runs the tests one at a time, because they share the
 * static engine and the process environment variable.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the start program does, in a fresh data folder, and plays it with the
    /// start program's own commands.
    /// </summary>
    public class Game : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Screen = new StringWriter();
        public readonly Player Player;

        public Game()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Folder);
            Engine.Reset();
            UnityEngine.Random.InitState(1);
            Scenes.Register();
            Player = new Player(Screen);
        }

        public void Start()
        {
            Scenes.Start();
        }

        public string Scene
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        public void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Player.Do(command);
            }
        }

        public void Dispose()
        {
            Engine.Reset();
            Directory.Delete(Folder, true);
        }
    }
}
