// Stand-in for the game's server: not the real one, a plain server on a loopback port that speaks
// BFServer's protocol (JSON text over a WebSocket: requests {"id","method","params"} answered by
// {"id","error","result"}, pushes {"method","result"}) and plays one poker room from what the
// clients send: join, ready, three betting rounds, the final round's choose, and the result.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        class Player
        {
            public WebSocket socket;
            public string id = "", nickname = "", thumb = "";
            public JsonObject user = new JsonObject();
            public JsonArray vault = new JsonArray();
            public List<JsonObject> cards = new List<JsonObject>();
            public JsonObject chosen;
            public bool ready, folded, chose;
            public long gold = 10000, roundBet;
        }

        static readonly string[] attributes = { "Human", "Demon", "Nature", "Rage" };
        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly List<Player> seats = new List<Player>();
        readonly List<Player> toAct = new List<Player>();
        readonly Random random = new Random();
        Player current;
        int round, cardSerial;
        long pot, stake;
        string state = "wait";

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Accept);
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Accept()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                if (context.Request.IsWebSocketRequest) _ = Serve(context);
                else { context.Response.StatusCode = 400; context.Response.Close(); }
            }
        }

        async Task Serve(HttpListenerContext context)
        {
            var player = new Player { socket = (await context.AcceptWebSocketAsync(null)).WebSocket };
            var buffer = new byte[8192];
            var message = new List<byte>();
            try
            {
                while (true)
                {
                    WebSocketReceiveResult received = await player.socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (received.MessageType == WebSocketMessageType.Close) break;
                    message.AddRange(new ArraySegment<byte>(buffer, 0, received.Count));
                    if (!received.EndOfMessage) continue;
                    string text = Encoding.UTF8.GetString(message.ToArray());
                    message.Clear();
                    lock (gate) Handle(player, JsonNode.Parse(text) as JsonObject);
                }
            }
            catch (Exception e) { Console.WriteLine("[server] " + player.id + ": " + e.Message); }
            lock (gate) Leave(player);
        }

        void Handle(Player p, JsonObject message)
        {
            string method = (string)message["method"];
            JsonObject param = message["params"] as JsonObject ?? new JsonObject();
            int id = message["id"] != null ? (int)message["id"] : 0;
            Console.WriteLine("[server] " + p.id + " " + method + " " + param.ToJsonString());
            switch (method)
            {
                case "connect": Reply(p, id, new JsonObject { ["version"] = (string)param["version"] }); break;
                case "login": Login(p, id, param); break;
                case "set_user":
                    foreach (var kv in param) p.user[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
                    Reply(p, id, new JsonObject { ["user"] = p.user.DeepClone() });
                    break;
                case "connect_push": Push(p, "open", new JsonObject()); break;
                case "join": Join(p, param); break;
                case "ready": Ready(p); break;
                case "bet": Bet(p, param); break;
                case "choose": Choose(p, param); break;
                default:
                    if (id > 0) Send(p, new JsonObject { ["id"] = id, ["error"] = "unknown method: " + method });
                    break;
            }
        }

        void Login(Player p, int id, JsonObject param)
        {
            p.id = (string)param["social_id"] ?? "";
            p.nickname = (string)param["nickname"] ?? "";
            p.thumb = (string)param["thumb"] ?? "";
            p.user["social_id"] = p.id;
            p.vault = new JsonArray();
            for (int i = 0; i < 3; i++) p.vault.Add(RandomCard(p));
            Reply(p, id, new JsonObject { ["user"] = p.user.DeepClone(), ["gold"] = p.gold, ["vault0"] = p.vault.DeepClone() });
        }

        /// <summary>Seats the player; the room goes to every seated player.</summary>
        void Join(Player p, JsonObject param)
        {
            if (p.id == "" || round > 0) return;
            p.nickname = (string)param["nickname"] ?? p.nickname;
            p.thumb = (string)param["thumb"] ?? p.thumb;
            if (!seats.Contains(p)) seats.Add(p);
            PushAll("room_updated", new JsonObject { ["room"] = Room() });
        }

        /// <summary>Once every seated player (two or more) is ready, the game begins.</summary>
        void Ready(Player p)
        {
            if (!seats.Contains(p) || round > 0) return;
            p.ready = true;
            if (seats.Count < 2 || seats.Exists(q => !q.ready)) return;

            round = 1;
            pot = 0;
            state = "begin";
            foreach (Player q in seats) { q.folded = q.chose = false; q.cards.Clear(); }
            PushAll("begin", new JsonObject { ["room"] = Room() });
            DealAll();
            StartBetting();
        }

        void DealAll()
        {
            foreach (Player q in seats)
            {
                q.cards.Add(q.chosen ?? RandomCard(q));
                q.chosen = null;
                var cards = new JsonArray();
                foreach (JsonObject card in q.cards) cards.Add(card.DeepClone());
                Push(q, "card", new JsonObject { ["user"] = new JsonObject { ["social_id"] = q.id, ["cards"] = cards } });
            }
        }

        void StartBetting()
        {
            stake = 0;
            toAct.Clear();
            foreach (Player q in seats)
            {
                q.roundBet = 0;
                if (!q.folded && q.gold > 0) toAct.Add(q);
            }
            current = toAct.Count > 0 ? toAct[0] : null;
            if (current == null) { EndRound(); return; }
            state = "request_bet";
            PushAll("request_bet", new JsonObject { ["social_id"] = current.id });
        }

        /// <summary>
        /// Only the player asked may bet. A raise (by "pot", 100 if not given) or an all-in above the
        /// stake makes every other unfolded player act again.
        /// </summary>
        void Bet(Player p, JsonObject param)
        {
            if (p != current) return;
            string type = (string)param["type"];
            switch (type)
            {
                case "raise":
                    long amount = param["pot"] != null ? (long)param["pot"] : 100;
                    Pay(p, stake + amount - p.roundBet);
                    stake = p.roundBet;
                    Reopen(p);
                    break;
                case "allin":
                    Pay(p, p.gold);
                    if (p.roundBet > stake) { stake = p.roundBet; Reopen(p); }
                    break;
                case "call":
                case "check":
                    Pay(p, stake - p.roundBet);
                    break;
                case "fold":
                    p.folded = true;
                    break;
                default:
                    return;
            }
            toAct.Remove(p);
            PushAll("betting", new JsonObject { ["social_id"] = p.id, ["type"] = type, ["room"] = Room() });

            if (seats.FindAll(q => !q.folded).Count <= 1) { PushAll("bet_complete", new JsonObject { ["room"] = Room() }); Finish(); return; }
            current = null;
            for (int i = 1; i <= seats.Count && current == null; i++)
            {
                Player next = seats[(seats.IndexOf(p) + i) % seats.Count];
                if (toAct.Contains(next)) current = next;
            }
            if (current == null) EndRound();
            else PushAll("request_bet", new JsonObject { ["social_id"] = current.id });
        }

        void Pay(Player p, long amount)
        {
            amount = Math.Min(amount, p.gold);
            p.gold -= amount;
            p.roundBet += amount;
            pot += amount;
        }

        void Reopen(Player raiser)
        {
            toAct.Clear();
            foreach (Player q in seats) if (q != raiser && !q.folded && q.gold > 0) toAct.Add(q);
        }

        /// <summary>After rounds one and two a card is dealt; before round three the unfolded choose.</summary>
        void EndRound()
        {
            state = "bet_complete";
            PushAll("bet_complete", new JsonObject { ["room"] = Room() });
            if (round == 3) { Finish(); return; }
            round++;
            if (round < 3) { DealAll(); StartBetting(); return; }
            state = "final_round";
            foreach (Player q in seats)
                if (!q.folded) Push(q, "final_round", new JsonObject { ["user"] = new JsonObject { ["social_id"] = q.id } });
        }

        /// <summary>The unit with the given vault id, or a random card; the deal waits for every unfolded player.</summary>
        void Choose(Player p, JsonObject param)
        {
            if (state != "final_round" || p.folded || p.chose || !seats.Contains(p)) return;
            p.chose = true;
            string id = (string)param["id"];
            foreach (JsonNode unit in p.vault)
            {
                if (id == null || (string)unit["id"] != id) continue;
                p.chosen = (JsonObject)unit.DeepClone();
                p.chosen["from_vault"] = true;
                p.vault.Remove(unit);
                break;
            }
            if (seats.Exists(q => !q.folded && !q.chose)) return;
            DealAll();
            StartBetting();
        }

        /// <summary>The unfolded player with the highest total damage wins the pot.</summary>
        void Finish()
        {
            Player winner = null;
            foreach (Player q in seats)
                if (!q.folded && (winner == null || Damage(q) > Damage(winner))) winner = q;
            winner.gold += pot;
            state = "finish";
            PushAll("result", new JsonObject { ["winner_id"] = winner.id, ["room"] = Room() });
            EndGame();
        }

        void EndGame()
        {
            round = 0;
            pot = 0;
            current = null;
            foreach (Player q in seats) q.ready = false;
            state = "wait";
        }

        static int Damage(Player p)
        {
            int total = 0;
            foreach (JsonObject card in p.cards) total += (int)card["damage"];
            return total;
        }

        /// <summary>A player who leaves gives up the seat and ends a game in play.</summary>
        void Leave(Player p)
        {
            if (!seats.Remove(p)) return;
            if (round > 0) EndGame();
        }

        JsonObject RandomCard(Player p)
        {
            string attribute = attributes[random.Next(attributes.Length)];
            return new JsonObject
            {
                ["id"] = "unit" + (++cardSerial),
                ["name"] = attribute + " Soldier",
                ["attribute"] = attribute,
                ["damage"] = random.Next(1, 14),
                ["social_id"] = p.id,
            };
        }

        JsonObject Room()
        {
            var seqs = new JsonArray();
            var info = new JsonObject();
            foreach (Player q in seats)
            {
                seqs.Add(q.id);
                string gamblerState = q.folded ? "fold" : (round > 0 ? "rounding" : (q.ready ? "ready" : ""));
                info[q.id] = new JsonObject
                {
                    ["info"] = new JsonObject
                    {
                        ["social_id"] = q.id, ["nickname"] = q.nickname, ["thumb"] = q.thumb, ["gold"] = q.gold,
                        ["state"] = gamblerState, ["pot"] = q.roundBet, ["card_count"] = q.cards.Count, ["sat"] = true,
                    },
                };
            }
            return new JsonObject
            {
                ["id"] = "room1", ["state"] = state, ["round"] = round, ["pot"] = pot, ["stake"] = stake,
                ["users_count"] = seats.Count, ["seqs"] = seqs, ["info"] = info,
            };
        }

        void Reply(Player p, int id, JsonObject result)
        {
            Send(p, new JsonObject { ["id"] = id, ["error"] = null, ["result"] = result });
        }

        void Push(Player p, string method, JsonObject result)
        {
            Send(p, new JsonObject { ["method"] = method, ["result"] = result });
        }

        void PushAll(string method, JsonObject result)
        {
            string text = new JsonObject { ["method"] = method, ["result"] = result }.ToJsonString();
            foreach (Player q in seats.ToArray()) Write(q, text);
        }

        void Send(Player p, JsonObject message)
        {
            Write(p, message.ToJsonString());
        }

        static void Write(Player p, string text)
        {
            try
            {
                p.socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
            }
            catch (Exception e) { Console.WriteLine("[server] send to " + p.id + " failed: " + e.Message); }
        }
    }
}
