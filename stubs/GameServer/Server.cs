// Stand-in for the game server: the game's TCP frames (HEAD, length, command, player id, check, protobuf body,
// END) on 127.0.0.1, answered from its own records of players (a JSON file); no payment is ever granted.
// It also serves the files of a folder (the content packs) over HTTP.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using pb_message;
using ProtoBuf;

namespace GameServer
{
    public class Mail
    {
        public int Id;
        public string Title, From, Content, Append, Time;
        public bool Got;
    }

    public class Rec
    {
        public int Id, Level = 1, Exp, Free = 100, Yb, Power = 15, Unlock = 1, Signs, Suppl, Round, Hungry;
        public string Account, Old, Created, LastLog = "2000-01-01 00:00:00", SignDay, Day;
        // A new player's start as the client's own: hero 1 at 1 star (CGameData), three of item 201 (CTangSengData).
        public Dictionary<int, int> Stars = new Dictionary<int, int>(), Heros = new Dictionary<int, int> { [1] = 1 }, Items = new Dictionary<int, int> { [201] = 3 }, Bought = new Dictionary<int, int>();
        public int[] Points = new int[6];
        public List<int> Tasks = new List<int>(), Daily = new List<int>(), Achieved = new List<int>(), Rewarded = new List<int>();
        public List<Mail> Mails = new List<Mail>();
    }

    public class Catalog
    {
        public List<Mail> Mails;
        public int[][] Sign, Sale;
        public int[] Daily;
    }

    public class Server : IDisposable
    {
        const int HEAD = 0x71AB78DC, END = 0x1D87BA17;
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };
        static readonly Dictionary<int, Type> Logs = new Dictionary<int, Type>
        {
            { 101, typeof(ActivationReq) }, { 102, typeof(RegisterReq) }, { 103, typeof(UseYbReq) }, { 104, typeof(GainYbReq) },
            { 105, typeof(GuardReq) }, { 107, typeof(ResourceChangeReq) }, { 109, typeof(LoginLogReq) }, { 110, typeof(LogoutLogReq) },
            { 111, typeof(LevelUpReq) }, { 112, typeof(PointReq) }, { 113, typeof(MailReq) }, { 114, typeof(AchievementDetailReq) },
            { 115, typeof(FeedReq) }, { 116, typeof(DrawCardReq) }, { 117, typeof(AchievementReq) }, { 118, typeof(DailyTaskReq) },
            { 119, typeof(PrepaidReq) }, { 120, typeof(SnapUpReq) }, { 121, typeof(DigestionReq) }, { 122, typeof(LogMsg) }, { 123, typeof(EvolutionReq) }
        };
        readonly string file, files;
        readonly Catalog catalog;
        readonly Dictionary<int, Rec> players;
        readonly TcpListener tcp, http;
        readonly List<TcpClient> open = new List<TcpClient>();
        volatile bool stopped;

        public int Port { get { return ((IPEndPoint)tcp.LocalEndpoint).Port; } }
        public int HttpPort { get { return ((IPEndPoint)http.LocalEndpoint).Port; } }
        public Dictionary<int, Rec> Players { get { return players; } }
        public List<int> Received = new List<int>();
        public int Connections;
        public TimeSpan Clock;

        public Server(int port, string folder, string files = null, int httpPort = 0)
        {
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "players.json");
            this.files = files;
            players = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<int, Rec>>(File.ReadAllText(file), Json) : new Dictionary<int, Rec>();
            catalog = JsonSerializer.Deserialize<Catalog>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalog.json")), Json);
            tcp = new TcpListener(IPAddress.Loopback, port);
            http = new TcpListener(IPAddress.Loopback, httpPort);
        }

        public static void Main()
        {
            Func<string, string, string> set = (name, value) => Environment.GetEnvironmentVariable(name) ?? value;
            Server s = new Server(int.Parse(set("GAME_SERVER_PORT", "7091")), set("GAME_SERVER_DATA", Path.Combine(AppContext.BaseDirectory, "records")),
                set("GAME_SERVER_FILES", Path.Combine(AppContext.BaseDirectory, "later")), int.Parse(set("GAME_SERVER_HTTP_PORT", "7092"))).Start();
            Console.WriteLine("game server on 127.0.0.1:" + s.Port + ", files on http://127.0.0.1:" + s.HttpPort + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public Server Start()
        {
            tcp.Start();
            Loop(tcp, Serve);
            if (files != null)
            {
                http.Start();
                Loop(http, Send);
            }
            return this;
        }

        public void Dispose()
        {
            Stop();
        }

        public void Stop()
        {
            stopped = true;
            tcp.Stop();
            http.Stop();
            lock (open)
            {
                open.ForEach(c => c.Close());
            }
        }

        void Loop(TcpListener listener, Action<TcpClient> serve)
        {
            new Thread(() =>
            {
                try
                {
                    while (!stopped)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        lock (open)
                        {
                            open.Add(c);
                        }
                        new Thread(() => { using (c) try { serve(c); } catch (Exception) { } }) { IsBackground = true }.Start();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(TcpClient c)
        {
            Interlocked.Increment(ref Connections);
            NetworkStream s = c.GetStream();
            List<byte> buf = new List<byte>();
            byte[] b = new byte[8192];
            int n;
            while (!stopped && (n = s.Read(b, 0, b.Length)) > 0)
            {
                buf.AddRange(b.Take(n));
                byte[] reply;
                while ((reply = Next(buf)) != null)
                {
                    s.Write(reply, 0, reply.Length);
                }
            }
        }

        static int Int(IList<byte> b, int i)
        {
            return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        }

        // Cuts the next whole frame off the buffer and answers it; null while the frame is incomplete.
        byte[] Next(List<byte> buf)
        {
            if (buf.Count < 8)
            {
                return null;
            }
            int len = Int(buf, 4);
            if (Int(buf, 0) != HEAD || len < 36 || len > 1 << 20)
            {
                buf.Clear();
                return Frame(10, -1, new ErrorMsg { code = 1, msg = "bad frame" });
            }
            if (buf.Count < len)
            {
                return null;
            }
            byte[] f = buf.GetRange(0, len).ToArray();
            buf.RemoveRange(0, len);
            int cmd = Int(f, 8), pid = Int(f, 12), end = Int(f, len - 4);
            if (end != END && end != BinaryPrimitives.ReverseEndianness(END))
            {
                return Frame(10, pid, new ErrorMsg { code = 1, msg = "bad END" });
            }
            try
            {
                lock (players)
                {
                    Received.Add(cmd);
                    return Answer(cmd, pid, new MemoryStream(f, 32, len - 36));
                }
            }
            catch (Exception e)
            {
                return Frame(10, pid, new ErrorMsg { code = 1, msg = e.Message });
            }
        }

        public static byte[] Frame(int cmd, int pid, object body)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[32], 0, 32);
            if (body != null)
            {
                Serializer.NonGeneric.Serialize(ms, body);
            }
            ms.Write(new byte[] { 0x1D, 0x87, 0xBA, 0x17 }, 0, 4);
            byte[] f = ms.ToArray();
            int[] head = { HEAD, f.Length, cmd, pid };
            for (int i = 0; i < 4; i++)
            {
                BinaryPrimitives.WriteInt32BigEndian(f.AsSpan(i * 4), head[i]);
            }
            return f;
        }

        static T Read<T>(Stream body)
        {
            return Serializer.Deserialize<T>(body);
        }

        byte[] Answer(int cmd, int pid, Stream body)
        {
            Rec r;
            players.TryGetValue(pid, out r);
            DateTime now = DateTime.Now + Clock;
            string time = now.ToString("yyyy-MM-dd HH:mm:ss"), today = time.Substring(0, 10);
            Type log;
            if (Logs.TryGetValue(cmd, out log))
            {
                object req = Serializer.NonGeneric.Deserialize(log, body);
                if (cmd == 102)
                {
                    RegisterReq reg = (RegisterReq)req;
                    r = new Rec { Id = players.Keys.DefaultIfEmpty(999).Max() + 1, Account = reg.account_id, Old = reg.old_account_id, Created = time };
                    foreach (Mail m in catalog.Mails)
                    {
                        r.Mails.Add(new Mail { Id = r.Mails.Count + 1, Title = m.Title, From = m.From, Content = m.Content, Append = m.Append, Time = time });
                    }
                    players[r.Id] = r;
                    Save();
                    return Frame(1006, r.Id, new Player { id = r.Id.ToString(), account_id = r.Account, old_accountid = r.Old });
                }
                if (r != null)
                {
                    Record(r, req, today);
                    Save();
                }
                return Frame(cmd, pid, new LogMsg { status = 0 });
            }
            if (r != null && r.Day != today)
            {
                r.Day = today;
                r.Daily.Clear();
                r.Bought.Clear();
            }
            switch (cmd)
            {
                case 1025:
                    string uid = Read<GetVisitorPidReq>(body).sdk_uid;
                    Rec v = r != null && r.Account == uid ? r : players.Values.LastOrDefault(p => p.Account == uid);
                    return Frame(cmd, pid, new GetVisitorPidMsg { player_id = v == null ? "-1" : v.Id.ToString() });
                case 1012:
                    CheckUserReq check = Read<CheckUserReq>(body);
                    string uin = check.sdk_uid.Split('@')[0], session = check.sessionid ?? "";
                    bool signedIn = uin != "" && uin != "0" && session.Length == 32 && session.All(Uri.IsHexDigit);
                    Rec a = players.Values.LastOrDefault(p => p.Account == check.sdk_uid);
                    return Frame(cmd, pid, new CheckUserMsg { code = signedIn ? "200" : "401", player_id = a == null ? "-1" : a.Id.ToString() });
                case 1026:
                    return Frame(cmd, pid, new PayInitMsg { status = -1, msg = "payments disabled" });
                case 1027:
                    return Frame(cmd, pid, new MapyResultMsg { status = 0, msg = "unpaid" });
                case 1028:
                    return Frame(cmd, pid, new GetNoGetPayMsg());
                case 1015:
                case 1016:
                    return Frame(cmd, pid, null);
            }
            if (r == null)
            {
                return Frame(10, pid, new ErrorMsg { code = 4, msg = "no such player" });
            }
            switch (cmd)
            {
                case 1024:
                    return Frame(cmd, pid, new GetCTimeMsg { c_time = r.LastLog });
                case 1001:
                    return Frame(cmd, pid, new Player
                    {
                        id = r.Id.ToString(), account_id = r.Account, old_accountid = r.Old, level = r.Level, exp = r.Exp, free_yuanbao = r.Free, yuanbao = r.Yb,
                        power = r.Power, max_energy_num = 3, unlock_custom = r.Unlock, off_line_time = time, feed_time = time, create_time = r.Created, c_time = time,
                        metals = r.Points[0], wood = r.Points[1], soil = r.Points[2], water = r.Points[3], fire = r.Points[4], immortal = r.Points[5], hungry = r.Hungry
                    });
                case 1013:
                    GetSceneMsg scenes = new GetSceneMsg();
                    foreach (var g in r.Stars.GroupBy(s => (s.Key - 1) / 20 + 1))
                    {
                        scenes.sceneMsgs.Add(new SceneMsg { scene_id = g.Key, medal_amount = g.Sum(s => s.Value), task_amount = r.Tasks.Count(t => (t / 10 - 1) / 20 + 1 == g.Key) });
                    }
                    return Frame(cmd, pid, scenes);
                case 1023:
                    GetCustomsMsg customs = new GetCustomsMsg();
                    customs.custom_msgs.AddRange(r.Stars.Select(s => new CustomMsg { custom_id = s.Key, star = s.Value }));
                    return Frame(cmd, pid, customs);
                case 3002:
                    PlayerHerosMsg heros = new PlayerHerosMsg();
                    heros.playerHeros.AddRange(r.Heros.Select(h => new PlayerHeroMsg { player_id = r.Id, hero_id = h.Key, stat = h.Value }));
                    return Frame(cmd, pid, heros);
                case 2001:
                    PlayerItemList items = new PlayerItemList();
                    items.player_item.AddRange(r.Items.Where(i => i.Value > 0).Select(i => new PlayerItemMsg { item_id = i.Key, num = i.Value }));
                    return Frame(cmd, pid, items);
                case 1022:
                    GetAchievementMsg ach = new GetAchievementMsg();
                    ach.achievement_msg_list.AddRange(r.Achieved.Union(r.Rewarded).Select(i => new AchievementMsg { achievement_id = i, is_complete = true, is_get_reward = r.Rewarded.Contains(i) }));
                    return Frame(cmd, pid, ach);
                case 1021:
                    TaskMsgs tasks = new TaskMsgs();
                    tasks.task_msgs.AddRange((Read<GetTaskReq>(body).type == 1 ? r.Tasks : catalog.Daily.Except(r.Daily)).Select(t => new TaskMsg { task_id = t }));
                    return Frame(cmd, pid, tasks);
                case 1019:
                    int task = Read<GainTaskReq>(body).task_id;
                    if (r.Daily.Contains(task))
                    {
                        return Frame(10, pid, new ErrorMsg { code = 805, msg = "task already claimed" });
                    }
                    r.Daily.Add(task);
                    Save();
                    return Frame(cmd, pid, new GainTaskMsg());
                case 4002:
                case 4003:
                    int[][] sale = catalog.Sale;
                    if (cmd == 4003)
                    {
                        int id = Read<BuyTimeItemReq>(body).item_id;
                        int[] item = sale.FirstOrDefault(s => s[0] == id);
                        if (item == null)
                        {
                            return Frame(10, pid, new ErrorMsg { code = 806, msg = "no such sale item" });
                        }
                        if (r.Bought.GetValueOrDefault(id) >= item[3])
                        {
                            return Frame(10, pid, new ErrorMsg { code = 810, msg = "sold out" });
                        }
                        if (r.Free + r.Yb < item[1])
                        {
                            return Frame(10, pid, new ErrorMsg { code = 302, msg = "not enough diamonds" });
                        }
                        r.Free -= item[1];
                        r.Bought[id] = r.Bought.GetValueOrDefault(id) + 1;
                        r.Items[id] = r.Items.GetValueOrDefault(id) + item[2];
                        Save();
                        return Frame(cmd, pid, new BuyTimeItemMsg { status = 0, player_item_msg = new PlayerItemMsg { item_id = id, num = item[2] }, remain_item_num = item[3] - r.Bought[id], yuan_bao = r.Free + r.Yb });
                    }
                    Func<int, int> left = i => sale[i][3] - r.Bought.GetValueOrDefault(sale[i][0]);
                    return Frame(cmd, pid, new GetTimeItemMsg
                    {
                        time_now = time, begin_time = today + " 00:00:00", end_time = today + " 23:59:59",
                        item_id_1 = sale[0][0], item_price_1 = sale[0][1], item_num_1 = sale[0][2], remain_item_num_1 = left(0),
                        item_id_2 = sale[1][0], item_price_2 = sale[1][1], item_num_2 = sale[1][2], remain_item_num_2 = left(1),
                        item_id_3 = sale[2][0], item_price_3 = sale[2][1], item_num_3 = sale[2][2], remain_item_num_3 = left(2),
                        item_id_4 = sale[3][0], item_price_4 = sale[3][1], item_num_4 = sale[3][2], remain_item_num_4 = left(3)
                    });
                case 5001:
                case 5002:
                case 5003:
                    int days = (int)(now.Date - DateTime.Parse(r.Created).Date).TotalDays, index = days % 7 + 1, round = days / 7;
                    if (r.Round != round)
                    {
                        r.Signs = r.Suppl = 0;
                        r.SignDay = null;
                        r.Round = round;
                    }
                    bool canSign = r.SignDay != today;
                    if (cmd == 5001)
                    {
                        GetSignInfoMsg info = new GetSignInfoMsg { can_sign = canSign, sign_times = r.Signs, suppl_sign_times = r.Suppl, round = round, sign_total_index = index };
                        info.sign_res_msg.AddRange(catalog.Sign.Select((s, i) => new SignResMsg { item_id = s[0], item_num = s[1], day_index = i + 1 }));
                        return Frame(cmd, pid, info);
                    }
                    if (cmd == 5002 ? !canSign : r.Signs + r.Suppl + (canSign ? 1 : 0) >= index)
                    {
                        return Frame(10, pid, new ErrorMsg { code = cmd == 5002 ? 901 : 902, msg = "sign limit" });
                    }
                    int[] reward = catalog.Sign[r.Signs + r.Suppl];
                    if (cmd == 5002)
                    {
                        r.Signs++;
                        r.SignDay = today;
                    }
                    else
                    {
                        r.Suppl++;
                    }
                    Save();
                    return Frame(cmd, pid, new SignMsg { item_id = reward[0], item_num = reward[1], s_time = time });
                case 6001:
                    SimpleEmaiMsgs list = new SimpleEmaiMsgs();
                    list.simple_email_msg_list.AddRange(r.Mails.Where(m => !m.Got || m.Append == "").Select(m => new SimpleEmaiMsg { id = m.Id, titel = m.Title, time = m.Time, addresser = m.From }));
                    return Frame(cmd, pid, list);
                case 6004:
                    int mailId = Read<GetEmailReq>(body).email_id;
                    Mail mail = r.Mails.FirstOrDefault(m => m.Id == mailId);
                    if (mail == null)
                    {
                        return Frame(10, pid, new ErrorMsg { code = 1002, msg = "no such mail" });
                    }
                    return Frame(cmd, pid, new EmaiMsg { email_id = mail.Id, titel = mail.Title, content = mail.Content, create_time = mail.Time, is_append = mail.Append != "" && !mail.Got, append = mail.Got ? "" : mail.Append });
                case 6002:
                    int gainId = Read<GainEmaiAppendReq>(body).email_id;
                    Mail gain = r.Mails.FirstOrDefault(m => m.Id == gainId && (!m.Got || m.Append == ""));
                    if (gain == null)
                    {
                        return Frame(cmd, pid, new GainEmaiAppendMsg { status = 1002 });
                    }
                    gain.Got = true;
                    Save();
                    return Frame(cmd, pid, new GainEmaiAppendMsg { status = 0 });
            }
            return Frame(10, pid, new ErrorMsg { code = 1, msg = "unknown command " + cmd });
        }

        // What a log reports goes into the player's record.
        static void Record(Rec r, object req, string today)
        {
            switch (req)
            {
                case UseYbReq u:
                    r.Free = u.left_free_yuanbao;
                    r.Yb = u.left_yuanbao;
                    break;
                case GainYbReq g:
                    r.Free = g.left_free_yuanbao;
                    r.Yb = g.left_yuanbao;
                    break;
                case GuardReq g when g.end_state == 1:
                    r.Stars[g.customs_id] = Math.Max(g.customs_star, r.Stars.GetValueOrDefault(g.customs_id));
                    r.Unlock = Math.Max(r.Unlock, g.customs_id + 1);
                    for (int i = 0; i < g.extra_task.Count; i++)
                    {
                        if (g.extra_task[i] == 1 && !r.Tasks.Contains(g.customs_id * 10 + i + 1))
                        {
                            r.Tasks.Add(g.customs_id * 10 + i + 1);
                        }
                    }
                    break;
                case ResourceChangeReq c:
                    Goods(r, c.get_item, 1);
                    Goods(r, c.cost_item, -1);
                    if (!string.IsNullOrEmpty(c.get_hero))
                    {
                        string[] hero = c.get_hero.Split('_');
                        r.Heros.TryAdd(int.Parse(hero[0]), int.Parse(hero[1]));
                    }
                    break;
                case LevelUpReq l:
                    r.Level += l.level_num;
                    r.Exp = l.exp;
                    r.Hungry = l.baoshi;
                    break;
                case DigestionReq d:
                    r.Exp = d.exp;
                    r.Hungry = d.baoshi;
                    break;
                case FeedReq f:
                    r.Hungry += f.add_baoshi;
                    break;
                case PointReq p:
                    foreach (JsonElement e in JsonDocument.Parse(p.point_dict).RootElement.EnumerateArray())
                    {
                        r.Points[e.GetProperty("Point_id").GetInt32() - 1] += e.GetProperty("Point_num").GetInt32();
                    }
                    break;
                case AchievementReq a:
                    (a.is_get == 1 ? r.Rewarded : r.Achieved).Add(a.Achievement_id);
                    break;
                case DailyTaskReq d:
                    if (d.is_get == 0 && !r.Daily.Contains(d.daily_task_id))
                    {
                        r.Daily.Add(d.daily_task_id);
                    }
                    break;
                case EvolutionReq e:
                    r.Heros[e.hero_id] = e.star;
                    break;
            }
            string t = req.GetType().GetProperty("c_time")?.GetValue(req) as string;
            if (!string.IsNullOrEmpty(t))
            {
                r.LastLog = t;
            }
        }

        // A goods list the client reports ([{"item_id":..,"item_num":..}]): heroes (3xx) are owned, the rest counted.
        static void Goods(Rec r, string json, int sign)
        {
            if (string.IsNullOrEmpty(json) || json[0] != '[')
            {
                return;
            }
            foreach (JsonElement g in JsonDocument.Parse(json).RootElement.EnumerateArray())
            {
                JsonElement id, num;
                if (g.TryGetProperty("item_id", out id) && g.TryGetProperty("item_num", out num))
                {
                    if (id.GetInt32() / 100 == 3)
                    {
                        r.Heros.TryAdd(id.GetInt32() % 100, 1);
                    }
                    else
                    {
                        r.Items[id.GetInt32()] = r.Items.GetValueOrDefault(id.GetInt32()) + sign * num.GetInt32();
                    }
                }
            }
        }

        void Save()
        {
            File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(players, Json));
            File.Move(file + ".tmp", file, true);
        }

        // HTTP GET of a file under the served folder.
        void Send(TcpClient c)
        {
            NetworkStream s = c.GetStream();
            string[] line = new StreamReader(s).ReadLine().Split(' ');
            string path = Path.GetFullPath(Path.Combine(files, Uri.UnescapeDataString(line[1].Split('?')[0]).TrimStart('/')));
            bool ok = line[0] == "GET" && path.StartsWith(Path.GetFullPath(files)) && File.Exists(path);
            byte[] data = ok ? File.ReadAllBytes(path) : new byte[0];
            byte[] head = Encoding.ASCII.GetBytes((ok ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
            s.Write(head, 0, head.Length);
            s.Write(data, 0, data.Length);
        }
    }
}
