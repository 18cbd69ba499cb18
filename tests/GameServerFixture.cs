using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Tests
{
    /// <summary>
    /// The game server stand-in (stubs/GameServer, built with the solution) as its own process on a
    /// free port, with stubs/GameServer/codes.txt; GAME_SERVER points the game's WWW at it until Dispose.
    /// </summary>
    public class GameServer : IDisposable
    {
        public readonly string Url;
        private readonly Process m_Process;
        private static readonly HttpClient s_Client = new HttpClient();

        public GameServer()
        {
            // tests/bin[-SLOT]/Debug/net10.0/: the server built into the same bin folder, else the newest one.
            DirectoryInfo output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
            string bin = output.Parent.Parent.Name;
            string root = output.Parent.Parent.Parent.Parent.FullName;
            string serverDir = Path.Combine(root, "stubs", "GameServer");
            string dll = Path.Combine(serverDir, bin, "Debug", "net10.0", "GameServer.dll");
            if (!File.Exists(dll))
            {
                dll = Directory.GetFiles(serverDir, "GameServer.dll", SearchOption.AllDirectories)
                    .Where(d => Path.GetFileName(Path.GetDirectoryName(d)) == "net10.0" && !d.Contains("/obj"))
                    .OrderByDescending(File.GetLastWriteTimeUtc).First();
            }
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            foreach (string arg in new[] { dll, port.ToString(), "--codes", Path.Combine(serverDir, "codes.txt") })
            {
                start.ArgumentList.Add(arg);
            }
            m_Process = Process.Start(start);
            string line = m_Process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("GameServer listening"))
            {
                m_Process.Kill(true);
                throw new InvalidOperationException("GameServer did not start: " + line);
            }
            // The rest of what it prints (a line a request) is read and dropped, so it never blocks.
            Task.Run(() => m_Process.StandardOutput.ReadToEnd());
            Url = "http://127.0.0.1:" + port;
            Environment.SetEnvironmentVariable("GAME_SERVER", Url);
        }

        /// <summary>A form POST to PATH, as another device would send it; the server's answer.</summary>
        public string Post(string path, params string[] fields)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            return s_Client.PostAsync(Url + "/" + path.TrimStart('/'), new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
            if (!m_Process.HasExited)
            {
                m_Process.Kill(true);
            }
            m_Process.WaitForExit();
            m_Process.Dispose();
        }
    }
}
