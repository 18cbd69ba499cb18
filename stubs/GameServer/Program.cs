// Stand-in for the game's web services (not their code): the PVP server (PVPManager's URLs),
// services.php (redeem codes), FBPhoto.php (setFB/getFB), the random-name API and the profile-picture
// URL. A console program on HttpListener bound to 127.0.0.1; state lives in memory. The engine
// stand-in sends every URL the game names here, so requests are routed on the path only.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    // One registered PVP player.
    class Player
    {
        public string Id;
        public string ConsoleId;
        public string Name;
        public int Level = 1;
        public int Win;
        public int Wins;
        public int Losses;
        public int Cancels;
        public string[] CharIds = { "", "", "", "", "", "" };
        public int[] CharLevels = { 1, 1, 1, 1, 1, 1 };
    }

    static class Program
    {
        // Medals a reported win adds and a reported loss takes (PVPBattleEndUI shows +30 / -30).
        const int WinMedals = 30;

        static List<Player> players = new List<Player>();
        static Dictionary<string, int[]> codes = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);
        static HashSet<string> usedCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, string> fbIds = new Dictionary<string, string>();
        static Random random = new Random(1);
        static byte[] picture = MakePng();

        static string[] firstNames = { "Ava", "Liam", "Mia", "Noah", "Emma", "Owen", "Zoe", "Lucas", "Ella", "Jack" };
        static string[] surnames = { "Hill", "Carter", "Brooks", "Reed", "Hayes", "Parker", "Stone", "Walsh", "Grant", "Price" };

        static int Main(string[] args)
        {
            int port = 8765;
            string codesFile = Environment.GetEnvironmentVariable("GAME_SERVER_CODES");
            string envPort = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(envPort))
            {
                port = int.Parse(envPort);
            }
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--codes" && i + 1 < args.Length)
                {
                    codesFile = args[++i];
                }
                else if (i == 0)
                {
                    port = int.Parse(args[i]);
                }
            }
            if (!string.IsNullOrEmpty(codesFile))
            {
                LoadCodes(codesFile);
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; listener.Stop(); };
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");

            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                    try
                    {
                        ctx.Response.StatusCode = 500;
                        ctx.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return 0;
        }

        // Lines "CODE COINS GEMS"; blank lines and lines starting with # are skipped.
        static void LoadCodes(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                if (parts.Length != 3 || !int.TryParse(parts[1], out int coins) || !int.TryParse(parts[2], out int gems))
                {
                    Console.WriteLine("codes: skipped line \"" + line + "\"");
                    continue;
                }
                codes[parts[0]] = new int[] { coins, gems };
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            Dictionary<string, string> f = ReadFields(req);
            string path = req.Url.AbsolutePath.TrimEnd('/');
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string answer;
            switch (name)
            {
                case "updateUserData": answer = UpdateUserData(f); break;
                case "updateUserInventory": answer = UpdateUserInventory(f); break;
                case "getUserWin": answer = GetUserWin(f); break;
                case "getLeagueList": answer = GetLeagueList(f); break;
                case "getUserInventory": answer = GetUserInventory(f); break;
                case "getRandomPlayer": answer = GetRandomPlayer(f); break;
                case "reportUserWin": answer = Report(f, 1); break;
                case "reportUserLost": answer = Report(f, -1); break;
                case "reportUserCancelPVP": answer = Report(f, 0); break;
                case "services.php":
                case "FBPhoto.php": answer = Command(f); break;
                case "api": answer = RandomName(); break;
                case "picture":
                    Send(ctx, 200, "image/png", picture);
                    Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " -> png " + picture.Length + " bytes");
                    return;
                default: answer = null; break;
            }
            if (answer == null)
            {
                Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " -> 404");
                return;
            }
            Send(ctx, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(answer));
            Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " " + string.Join("&", f.Select(p => p.Key + "=" + p.Value)) + " -> " + answer);
        }

        static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        // Query fields, then the body's fields (url-encoded, or multipart from WWWForm.AddBinaryData).
        static Dictionary<string, string> ReadFields(HttpListenerRequest req)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            ParsePairs(req.Url.Query.TrimStart('?'), f);
            if (!req.HasEntityBody)
            {
                return f;
            }
            MemoryStream body = new MemoryStream();
            req.InputStream.CopyTo(body);
            string type = req.ContentType ?? "";
            int b = type.IndexOf("boundary=");
            if (type.StartsWith("multipart/form-data") && b >= 0)
            {
                string boundary = "--" + type.Substring(b + 9).Trim('"');
                string text = Encoding.Latin1.GetString(body.ToArray());
                foreach (string part in text.Split(boundary))
                {
                    int headEnd = part.IndexOf("\r\n\r\n");
                    int n = part.IndexOf("name=\"");
                    if (headEnd < 0 || n < 0 || n > headEnd)
                    {
                        continue;
                    }
                    string key = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
                    string value = part.Substring(headEnd + 4);
                    if (value.EndsWith("\r\n"))
                    {
                        value = value.Substring(0, value.Length - 2);
                    }
                    f[key] = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(value));
                }
            }
            else
            {
                ParsePairs(Encoding.UTF8.GetString(body.ToArray()), f);
            }
            return f;
        }

        static void ParsePairs(string text, Dictionary<string, string> f)
        {
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                f[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
        }

        static string Field(Dictionary<string, string> f, string key)
        {
            return f.TryGetValue(key, out string v) ? v : "";
        }

        static int IntField(Dictionary<string, string> f, string key, int fallback)
        {
            return int.TryParse(Field(f, key), out int v) ? v : fallback;
        }

        static Player Find(string id)
        {
            return players.Find(p => p.Id == id);
        }

        static string Json(object o)
        {
            return JsonSerializer.Serialize(o);
        }

        #region PVP

        // Registers or updates the player by user_id (the console id; by name when it is empty or new).
        // The game keeps "status" as its referal_id for every later call.
        static string UpdateUserData(Dictionary<string, string> f)
        {
            string consoleId = Field(f, "user_id");
            string name = Field(f, "user_name");
            if (consoleId == "" && name == "")
            {
                return "0";
            }
            // A player who signs in after playing by name keeps the record made by name.
            Player p = (consoleId != "" ? players.Find(x => x.ConsoleId == consoleId) : null) ?? players.Find(x => x.ConsoleId == "" && x.Name == name);
            if (p == null)
            {
                p = new Player { Id = (players.Count + 1).ToString(), ConsoleId = consoleId };
                players.Add(p);
            }
            if (consoleId != "")
            {
                p.ConsoleId = consoleId;
            }
            p.Name = name;
            p.Level = IntField(f, "level", p.Level);
            return Json(new Dictionary<string, object> { { "status", p.Id } });
        }

        static string UpdateUserInventory(Dictionary<string, string> f)
        {
            Player p = Find(Field(f, "referal_id"));
            if (p == null)
            {
                return Json(new Dictionary<string, object> { { "status", "0" } });
            }
            for (int i = 0; i < 6; i++)
            {
                p.CharIds[i] = Field(f, "character" + (i + 1) + "_id");
                p.CharLevels[i] = IntField(f, "character" + (i + 1) + "_level", 1);
            }
            return Json(new Dictionary<string, object> { { "status", "1" } });
        }

        static string GetUserWin(Dictionary<string, string> f)
        {
            Player p = Find(Field(f, "referal_id"));
            if (p == null)
            {
                return "0";
            }
            return Json(new Dictionary<string, object> { { "win", p.Win } });
        }

        // Players whose win count is within min..max, most wins first; "null" when there are none.
        static string GetLeagueList(Dictionary<string, string> f)
        {
            int min = IntField(f, "min", 0);
            int max = IntField(f, "max", int.MaxValue);
            List<Player> list = players.Where(p => p.Win >= min && p.Win <= max).OrderByDescending(p => p.Win).ToList();
            if (list.Count == 0)
            {
                return "null";
            }
            return Json(list.Select(p => new Dictionary<string, object> { { "referal_id", p.Id }, { "user_name", p.Name }, { "win", p.Win } }));
        }

        static string Detail(Player p)
        {
            Dictionary<string, object> d = new Dictionary<string, object>
            {
                { "referal_id", p.Id }, { "user_name", p.Name }, { "level", p.Level }, { "win", p.Win }
            };
            for (int i = 0; i < 6; i++)
            {
                d["character" + (i + 1) + "_id"] = p.CharIds[i];
                d["character" + (i + 1) + "_level"] = p.CharLevels[i];
            }
            return Json(d);
        }

        static string GetUserInventory(Dictionary<string, string> f)
        {
            Player p = Find(Field(f, "referal_id"));
            return p == null ? "null" : Detail(p);
        }

        // Another player with a party, from the asked win range when one is there, else from any
        // range; "null" when there is nobody else.
        static string GetRandomPlayer(Dictionary<string, string> f)
        {
            string id = Field(f, "referal_id");
            int min = IntField(f, "min", 0);
            int max = IntField(f, "max", int.MaxValue);
            List<Player> others = players.Where(p => p.Id != id && p.CharIds.Any(c => c != "")).ToList();
            List<Player> inRange = others.Where(p => p.Win >= min && p.Win <= max).ToList();
            if (inRange.Count > 0)
            {
                others = inRange;
            }
            if (others.Count == 0)
            {
                return "null";
            }
            return Detail(others[random.Next(others.Count)]);
        }

        // result 1 = win (+30 medals), -1 = loss (-30, not below 0), 0 = cancelled fight (counted only).
        static string Report(Dictionary<string, string> f, int result)
        {
            Player p = Find(Field(f, "referal_id"));
            if (p == null)
            {
                return Json(new Dictionary<string, object> { { "status", "0" } });
            }
            if (result > 0)
            {
                p.Wins++;
                p.Win += WinMedals;
            }
            else if (result < 0)
            {
                p.Losses++;
                p.Win = Math.Max(0, p.Win - WinMedals);
            }
            else
            {
                p.Cancels++;
            }
            return Json(new Dictionary<string, object> { { "status", "1" } });
        }

        #endregion

        #region services.php and FBPhoto.php

        static string Command(Dictionary<string, string> f)
        {
            string code = Field(f, "code").Trim();
            switch (Field(f, "command"))
            {
                case "redeemBinary":
                    // "empty": no such code; "noavail": already used; else "avail|COINS|GEMS".
                    if (!codes.ContainsKey(code))
                    {
                        return "empty";
                    }
                    if (usedCodes.Contains(code))
                    {
                        return "noavail";
                    }
                    return "avail|" + codes[code][0] + "|" + codes[code][1];
                case "redeemStatusBinary":
                    // The game sends this after paying the code out; it marks the code used.
                    if (!codes.ContainsKey(code))
                    {
                        return "empty";
                    }
                    return usedCodes.Add(code) ? "ok" : "noavail";
                case "setFB":
                    string fbid = Field(f, "fbid");
                    fbIds["id:" + Field(f, "userid")] = fbid;
                    fbIds["name:" + Field(f, "username")] = fbid;
                    return "ok";
                case "getFB":
                    if (fbIds.TryGetValue("id:" + Field(f, "userid"), out string byId) && byId != "")
                    {
                        return byId;
                    }
                    if (fbIds.TryGetValue("name:" + Field(f, "username"), out string byName) && byName != "")
                    {
                        return byName;
                    }
                    return "empty";
                default:
                    return "error";
            }
        }

        #endregion

        #region Name and picture

        static string RandomName()
        {
            return Json(new Dictionary<string, object>
            {
                { "name", firstNames[random.Next(firstNames.Length)] },
                { "surname", surnames[random.Next(surnames.Length)] },
                { "region", "United States" }
            });
        }

        // A 1x1 grey RGBA PNG.
        static byte[] MakePng()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                z.Write(new byte[] { 0, 160, 160, 160, 255 });
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            WriteBigEndian(s, (uint)data.Length);
            s.Write(typed);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in typed)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            WriteBigEndian(s, ~crc);
        }

        static void WriteBigEndian(Stream s, uint v)
        {
            s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        }

        #endregion
    }
}
