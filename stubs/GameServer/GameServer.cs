// Game server stand-in (stands in for the game's server): answers the game's encrypted POST calls
// (user/, game/, ad/, pay/) and the APK download on 127.0.0.1, keeping each account's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LitJson;

namespace GameServerStub
{
    public class GameServer : IDisposable
    {
        public const int CodeOk = 200000;
        public const int CodeBadParam = 200001;
        public const int CodeNoAccount = 200004;
        public const int CodeVideoLimit = 200007;
        public const int CodeRefused = 200009;
        public const int CodeAlreadyGranted = 200012;
        public const int CodeNotReady = 200013;
        public const int CodeLowBalance = 200014;

        /// <summary>Videos a day needed before the super red packet can be claimed.</summary>
        public const int SuperCount = 5;
        /// <summary>New-user award (user/init), fixed whatever the ecpm: 0.3 yuan of red packets, 0.1 yuan of ingots.</summary>
        public const int NewUserFakePacket = 3000;
        public const int NewUserPacket = 1000;

        // Ingot withdrawal items 1, 2, 3: 0.3, 0.5 and 1 yuan, in 1/10000 yuan.
        private static readonly int[] IngotItems = { 0, 3000, 5000, 10000 };
        // The game's built-in red-packet withdrawal tiers (GameDataManager.GetMoneyOrLevel_Init), in
        // 1/10000 yuan, up to 1 yuan: the game withdraws them in order and no higher tier.
        private static readonly int[] RedPacketTiers = { 3000, 3000, 3000, 3000, 3000, 3000, 4000, 4000, 5000, 5000, 10000, 10000 };

        public readonly ServerSettings Settings;
        /// <summary>The one lock over all state below.</summary>
        public readonly object Lock = new object();
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly List<ReceivedRequest> Requests = new List<ReceivedRequest>();

        private readonly Dictionary<string, Func<Account, JsonData, JsonData>> handlers;
        private HttpListener listener;
        private int nextAid = 100001;

        public GameServer(ServerSettings settings)
        {
            Settings = settings ?? new ServerSettings();
            handlers = new Dictionary<string, Func<Account, JsonData, JsonData>>
            {
                { "user/login", Login },
                { "user/init", InitAward },
                { "user/first", FirstEcpm },
                { "user/open", OpenApp },
                { "game/getConf", GetConf },
                { "game/getData", (a, body) => Answer(CodeOk, "ok", GameDataObject(a)) },
                { "game/patchData", PatchData },
                { "ad/reward", (a, body) => Reward(a, body, false) },
                { "ad/rewardSuper", (a, body) => Reward(a, body, true) },
                { "ad/superPacket", SuperPacket },
                { "ad/adevent", AdEvent },
                { "ad/packet", (a, body) => { a.RemainPacket += Int(body, "packet"); return Balances(a); } },
                { "ad/fpacket", (a, body) => { a.RemainFakePacket += Int(body, "packet"); return Balances(a); } },
                { "pay/apply", PayApply },
                { "pay/applyfor", PayApplyFor },
                { "pay/history", PayHistory },
            };
        }

        public int Port { get; private set; }

        /// <summary>Starts listening on 127.0.0.1 and returns the port.</summary>
        public int Start()
        {
            int port = Settings.Port;
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Port = port;
            listener.BeginGetContext(OnContext, listener);
            return port;
        }

        public void Dispose()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListener source = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = source.EndGetContext(result);
                source.BeginGetContext(OnContext, source);
            }
            catch (Exception)
            {
                return; // stopped
            }
            try
            {
                Handle(context);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("game server stand-in: " + e);
                context.Response.Abort();
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            string token = context.Request.Headers["X-Auth-Token"];
            HttpListenerResponse response = context.Response;
            response.AddHeader("Appver", string.Join("_", Settings.UpdateVersions));

            if (path.StartsWith("download/"))
            {
                lock (Lock)
                {
                    Requests.Add(new ReceivedRequest { Path = path, Token = token });
                }
                SendSlowly(response, new byte[300 * 1024]);
                return;
            }

            JsonData body = Decode(context.Request);
            JsonData answer = null;
            lock (Lock)
            {
                Requests.Add(new ReceivedRequest { Path = path, Token = token, Body = body });
                if (body != null)
                {
                    answer = Dispatch(path, token, body);
                }
            }
            if (body == null)
            {
                SendText(response, 400, "request body does not decrypt to a JSON object");
            }
            else if (answer == null)
            {
                SendText(response, 404, "no such call: " + path);
            }
            else
            {
                SendText(response, 200, Encode(answer.ToJson()));
            }
        }

        /// <summary>Answers one decoded call; null for an unknown path. Runs under Lock.</summary>
        private JsonData Dispatch(string path, string token, JsonData body)
        {
            if (path != "user/register" && !handlers.ContainsKey(path))
            {
                return null;
            }
            Account account = null;
            if (!string.IsNullOrEmpty(token))
            {
                Accounts.TryGetValue(token, out account);
            }
            if (IsRefused(token) || IsRefused(Str(body, "td_device_id")) || (account != null && IsRefused(account.DeviceId)))
            {
                return Answer(CodeRefused, "account refused", null);
            }
            if (path == "user/register")
            {
                return Register(body);
            }
            // A call without a token (the game's first calls go out before its registration is
            // answered) is a plain failure; an unknown token is an account failure.
            if (string.IsNullOrEmpty(token))
            {
                return Answer(CodeBadParam, "missing token", null);
            }
            if (account == null)
            {
                return Answer(CodeNoAccount, "unknown token", null);
            }
            DateTime today = DateTime.Now.Date;
            if (account.CountDay != today)
            {
                account.CountDay = today;
                account.RewardTodayCount = 0;
                account.SuperClaimedToday = false;
            }
            return handlers[path](account, body);
        }

        private bool IsRefused(string id)
        {
            return !string.IsNullOrEmpty(id) && Settings.Refused.Contains(id);
        }

        private JsonData Register(JsonData body)
        {
            Account account = new Account
            {
                Token = Guid.NewGuid().ToString("N"),
                Aid = nextAid++,
                DeviceId = Str(body, "td_device_id"),
                Device = body,
                CreateTime = DateTimeOffset.Now.ToUnixTimeSeconds(),
                CountDay = DateTime.Now.Date,
            };
            Accounts[account.Token] = account;
            return Answer(CodeOk, "ok", new JsonData { ["token"] = account.Token });
        }

        private JsonData Login(Account a, JsonData body)
        {
            a.Device = body;
            // Whole local days since the registration date: 0 on that date.
            DateTime created = DateTimeOffset.FromUnixTimeSeconds(a.CreateTime).LocalDateTime.Date;
            JsonData data = Balances(a)["data"];
            data["aid"] = a.Aid;
            data["group"] = 0;
            data["promotion"] = false;
            data["wechat_binded"] = false;
            data["first_ecpm"] = a.FirstEcpm;
            data["create_time"] = a.CreateTime;
            data["create_days"] = (DateTime.Now.Date - created).Days;
            data["reward_total_count"] = a.RewardTotalCount;
            data["reward_today_count"] = a.RewardTodayCount;
            data["game_data"] = GameDataObject(a);
            // No sign-in call is served, so the sign-in state stays at none.
            data["game_common"] = new JsonData { ["sign"] = new JsonData { ["last_signed_time"] = 0, ["signed_count"] = 0 } };
            return Answer(CodeOk, "ok", data);
        }

        private JsonData InitAward(Account a, JsonData body)
        {
            if (a.NewUserAwarded)
            {
                return Answer(CodeAlreadyGranted, "new-user award already granted", null);
            }
            a.NewUserAwarded = true;
            // The new-user award carries the first ecpm; it is kept when the account has none yet.
            if (a.FirstEcpm == 0)
            {
                a.FirstEcpm = Int(body, "ecpm");
            }
            a.RemainPacket += NewUserPacket;
            a.RemainFakePacket += NewUserFakePacket;
            return Balances(a);
        }

        private JsonData FirstEcpm(Account a, JsonData body)
        {
            // The first value stays: later calls do not overwrite it.
            if (a.FirstEcpm == 0)
            {
                a.FirstEcpm = Int(body, "ecpm");
            }
            return Answer(CodeOk, "ok", null);
        }

        private JsonData OpenApp(Account a, JsonData body)
        {
            a.OpenCount++;
            a.LastOpenTime = DateTimeOffset.Now.ToUnixTimeSeconds();
            return Answer(CodeOk, "app open recorded", null);
        }

        private JsonData GetConf(Account a, JsonData body)
        {
            // The defaults of CONFIGData; the two withdrawal tables empty so the game uses its own.
            JsonData data = new JsonData
            {
                ["Vit_MaxNum"] = 10,
                ["Vit_AddTimeLong"] = 300,
                ["Vit_LookVideoAddNum"] = 2,
                ["OnLineButton_MaxCount"] = 20,
                ["OnLineButton_MaxTimeCD"] = 60,
                ["BubbleHBButton_MaxCount"] = 50,
                ["Lucky_TodayMaxCounter"] = 20,
                ["BubbleHBButton_CreatTime"] = "5_0,50_10",
                ["GetMoney_HBOrLevelData"] = "",
                ["GetMoney_InfiniteArrData"] = "",
                ["Lucky_showAwardToLuck"] = "100_200_1000",
                ["Task_CommontoReceive"] = "10_20",
                ["ContinuousClickHB_IsOpen"] = 0,
                ["ContinuousClickHB_MaxCount"] = 10,
                ["Level_currentIsOver"] = 5,
                ["DownLoadApkUrl"] = Settings.ApkUrl ?? "",
                ["FeedUpData"] = "20-0.7-0.8-1.2",
            };
            return Answer(CodeOk, "ok", data);
        }

        private JsonData PatchData(Account a, JsonData body)
        {
            JsonData set = body.ContainsKey("set") ? body["set"] : null;
            if (set == null || !set.IsObject)
            {
                return Answer(CodeBadParam, "set must be an object", null);
            }
            foreach (string key in set.Keys)
            {
                JsonData value = set[key];
                a.GameData[key] = value == null ? "" : value.IsString ? (string)value : value.ToJson();
            }
            return Answer(CodeOk, "ok", null);
        }

        private JsonData Reward(Account a, JsonData body, bool super)
        {
            if (a.RewardTodayCount >= Settings.VideoLimit)
            {
                return Answer(CodeVideoLimit, "daily rewarded-video limit reached", null);
            }
            if (super && a.SuperClaimedToday)
            {
                return Answer(CodeNotReady, "super red packet already claimed today", null);
            }
            if (super && a.RewardTodayCount < SuperCount)
            {
                return Answer(CodeNotReady, "not enough videos today for the super red packet", null);
            }
            // One view earns ecpm/1000 yuan, that is ecpm*10 in 1/10000 yuan: the red packets show
            // that whole revenue, the ingots (what can be withdrawn) 30% of it.
            int ecpm = Math.Max(0, Int(body, "ecpm"));
            int fake = ecpm * 10;
            int ingots = ecpm * 3;
            if (super)
            {
                // The super red packet: five views' worth plus a fixed 0.3 yuan of red packets and
                // 0.1 yuan of ingots.
                fake = 3000 + 5 * fake;
                ingots = 1000 + 5 * ingots;
                a.SuperClaimedToday = true;
            }
            a.RewardTodayCount++;
            a.RewardTotalCount++;
            a.RemainPacket += ingots;
            a.RemainFakePacket += fake;
            JsonData answer = Balances(a);
            answer["data"]["reward"] = ingots;
            answer["data"]["fake_packet"] = fake;
            answer["data"]["reward_today_count"] = a.RewardTodayCount;
            return answer;
        }

        private JsonData SuperPacket(Account a, JsonData body)
        {
            return Answer(CodeOk, "ok", a.SuperClaimedToday ? null : new JsonData { ["count"] = SuperCount });
        }

        private JsonData AdEvent(Account a, JsonData body)
        {
            a.AdEvents.Add(new AdEventRecord
            {
                TraceId = Str(body, "trace_id"),
                EvtType = Str(body, "evt_type"),
                AdType = Int(body, "ad_type"),
                Platform = Str(body, "platform"),
                SlotId = Str(body, "slotid"),
                Ecpm = Int(body, "ecpm"),
                Time = DateTimeOffset.Now.ToUnixTimeSeconds(),
            });
            return Answer(CodeOk, "ad event recorded", null);
        }

        private JsonData PayApply(Account a, JsonData body)
        {
            int item = Int(body, "item_id");
            if (item < 1 || item >= IngotItems.Length)
            {
                return Answer(CodeBadParam, "unknown item_id", null);
            }
            if (a.RemainPacket < IngotItems[item])
            {
                return Answer(CodeLowBalance, "元宝余额不足", null);
            }
            // Ingot withdrawals are paid at once.
            a.RemainPacket -= IngotItems[item];
            AddWithdrawal(a, item, IngotItems[item], 1, "提现成功");
            return Balances(a);
        }

        private JsonData PayApplyFor(Account a, JsonData body)
        {
            // No amount is sent: the n-th application takes the n-th tier of the game's built-in
            // red-packet table (the game lets them through in order only), holds that amount out of
            // the red-packet balance and stays pending; this stand-in never settles it.
            int tier = 0;
            foreach (WithdrawalRecord w in a.Withdrawals)
            {
                if (w.ItemId == 0)
                {
                    tier++;
                }
            }
            if (tier >= RedPacketTiers.Length)
            {
                return Answer(CodeNotReady, "no red-packet withdrawal tier left", null);
            }
            if (a.RemainFakePacket < RedPacketTiers[tier])
            {
                return Answer(CodeLowBalance, "红包余额不足", null);
            }
            a.RemainFakePacket -= RedPacketTiers[tier];
            AddWithdrawal(a, 0, RedPacketTiers[tier], 0, "审核中");
            return Balances(a);
        }

        private static void AddWithdrawal(Account a, int item, int amount, int status, string desc)
        {
            a.Withdrawals.Add(new WithdrawalRecord
            {
                ItemId = item,
                Amount = amount / 10000.0,
                Status = status,
                Desc = desc,
                Time = DateTimeOffset.Now.ToUnixTimeSeconds(),
            });
        }

        private JsonData PayHistory(Account a, JsonData body)
        {
            if (a.Withdrawals.Count == 0)
            {
                return Answer(CodeOk, "ok", null);
            }
            int page = Math.Max(1, Int(body, "page"));
            int size = Int(body, "size") > 0 ? Int(body, "size") : 10;
            JsonData list = new JsonData();
            list.SetJsonType(JsonType.Array);
            // Newest first: page 1 starts at the last record.
            for (int i = a.Withdrawals.Count - 1 - (page - 1) * size, n = 0; i >= 0 && n < size; i--, n++)
            {
                WithdrawalRecord w = a.Withdrawals[i];
                list.Add(new JsonData { ["amount"] = w.Amount, ["status"] = w.Status, ["desc"] = w.Desc, ["time"] = w.Time });
            }
            return Answer(CodeOk, "ok", list);
        }

        private static JsonData Balances(Account a)
        {
            return Answer(CodeOk, "ok", new JsonData { ["remain_packet"] = a.RemainPacket, ["remain_fake_packet"] = a.RemainFakePacket });
        }

        private static JsonData GameDataObject(Account a)
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            foreach (KeyValuePair<string, string> pair in a.GameData)
            {
                data[pair.Key] = pair.Value;
            }
            return data;
        }

        private static JsonData Answer(int code, string msg, JsonData data)
        {
            JsonData answer = new JsonData { ["code"] = code, ["msg"] = msg };
            answer["data"] = data;
            return answer;
        }

        private static int Int(JsonData body, string key)
        {
            JsonData value = body.ContainsKey(key) ? body[key] : null;
            if (value == null)
            {
                return 0;
            }
            if (value.IsInt)
            {
                return (int)value;
            }
            if (value.IsLong)
            {
                return (int)(long)value;
            }
            if (value.IsDouble)
            {
                return (int)(double)value;
            }
            int number;
            return value.IsString && int.TryParse((string)value, out number) ? number : 0;
        }

        private static string Str(JsonData body, string key)
        {
            JsonData value = body.ContainsKey(key) ? body[key] : null;
            return value == null ? "" : value.IsString ? (string)value : value.ToJson();
        }

        /// <summary>The body decrypted and parsed; null when it does not decode to a JSON object.</summary>
        private static JsonData Decode(HttpListenerRequest request)
        {
            try
            {
                string text;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    text = reader.ReadToEnd().Trim();
                }
                JsonData json = JsonMapper.ToObject(AESTool.Decrypte(text.Replace("-", "+").Replace("_", "/")));
                return json != null && json.IsObject ? json : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Encrypts as the game does: AES, then '+' to '-' and '/' to '_'.</summary>
        public static string Encode(string json)
        {
            return AESTool.Encrypte(json).Replace("+", "-").Replace("/", "_");
        }

        /// <summary>Sends a download (a blank "APK" of 300 KB) in pieces over about a second, as a real download takes time and shows its progress.</summary>
        private static void SendSlowly(HttpListenerResponse response, byte[] bytes)
        {
            response.ContentType = "application/vnd.android.package-archive";
            response.ContentLength64 = bytes.Length;
            for (int sent = 0; sent < bytes.Length; sent += 16384)
            {
                response.OutputStream.Write(bytes, sent, Math.Min(16384, bytes.Length - sent));
                response.OutputStream.Flush();
                System.Threading.Thread.Sleep(50);
            }
            response.Close();
        }

        private static void SendText(HttpListenerResponse response, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = "text/plain; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
