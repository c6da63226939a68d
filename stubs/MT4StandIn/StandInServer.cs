// Stand-in MT4 server for trying and testing ForexCopyTrading, since no real one can be had here. It
// listens on the loopback address, keeps the accounts, orders and quotes of a data file in memory
// and answers the line protocol of the TradingAPI.MT4Server stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TradingAPI.MT4Server;

namespace MT4StandIn
{
    public class Account
    {
        public string Password;
        public List<Order> Open = new List<Order>(), History = new List<Order>();
    }

    public static class StandInServer
    {
        /// <summary>
        /// Arguments: the data file, and the server file whose primary line names the port.
        /// </summary>
        public static void Main(string[] args)
        {
            Server[] others;
            TcpListener listener = Start(args[0], QuoteClient.LoadSrv(args[1], out others).Port);
            Console.WriteLine("MT4 stand-in listening on " + listener.LocalEndpoint);
            Thread.Sleep(Timeout.Infinite);
        }

        public static TcpListener Start(string dataFile, int port)
        {
            Dictionary<int, Account> accounts = new Dictionary<int, Account>();
            Dictionary<string, double[]> quotes = new Dictionary<string, double[]>();
            // Lines: "account login password", "quote symbol bid ask", and "order login ticket type
            // symbol lots open-price stop-loss opened-hours-ago [closed-hours-ago close-price]".
            foreach (string[] f in File.ReadAllLines(dataFile).Select(l => l.Split(' ')))
            {
                if (f[0] == "account")
                    accounts[int.Parse(f[1])] = new Account { Password = f[2] };
                else if (f[0] == "quote")
                    quotes[f[1]] = new[] { Number(f[2]), Number(f[3]) };
                else if (f[0] == "order")
                {
                    Order o = new Order
                    {
                        Ticket = int.Parse(f[2]), Type = (Op)Enum.Parse(typeof(Op), f[3]), Symbol = f[4], Lots = Number(f[5]),
                        OpenPrice = Number(f[6]), StopLoss = Number(f[7]), OpenTime = DateTime.Now.AddHours(-Number(f[8]))
                    };
                    if (f.Length > 9)
                    {
                        o.CloseTime = DateTime.Now.AddHours(-Number(f[9]));
                        o.ClosePrice = Number(f[10]);
                        o.Profit = Profit(o, o.ClosePrice);
                        accounts[int.Parse(f[1])].History.Add(o);
                    }
                    else
                        accounts[int.Parse(f[1])].Open.Add(o);
                }
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() =>
                    {
                        // A client that drops its connection ends only its own thread.
                        try { Serve(client, accounts, quotes); }
                        catch (IOException) { }
                        client.Close();
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static double Number(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        // Buys gain when the price rises and sells when it falls, 100000 units a lot; other types none.
        static double Profit(Order o, double price)
        {
            double units = o.Lots * 100000;
            return o.Type == Op.Buy ? Math.Round((price - o.OpenPrice) * units, 2)
                : o.Type == Op.Sell ? Math.Round((o.OpenPrice - price) * units, 2) : 0;
        }

        static void Serve(TcpClient client, Dictionary<int, Account> accounts, Dictionary<string, double[]> quotes)
        {
            StreamReader reader = new StreamReader(client.GetStream());
            StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            Account account = null;
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                string[] f = line.Split(' ');
                List<string> answer = new List<string>();
                lock (accounts)
                {
                    Order o;
                    if (f[0] == "LOGIN")
                    {
                        accounts.TryGetValue(int.Parse(f[1]), out account);
                        if (account != null && account.Password != f[2])
                            account = null;
                        answer.Add(account != null ? "OK" : "FAIL");
                    }
                    else if (account == null)
                        answer.Add("ERR not logged in");
                    else if (f[0] == "OPEN")
                        foreach (Order open in account.Open)
                        {
                            double[] q;
                            if (quotes.TryGetValue(open.Symbol, out q))
                                open.Profit = Profit(open, open.Type == Op.Buy ? q[0] : q[1]);
                            answer.Add(open.ToString());
                        }
                    else if (f[0] == "HISTORY")
                        answer.AddRange(account.History.Where(h => h.CloseTime.Ticks >= long.Parse(f[1]) && h.CloseTime.Ticks <= long.Parse(f[2]))
                            .Select(h => h.ToString()));
                    else if (f[0] == "QUOTE")
                        answer.Add(quotes.ContainsKey(f[1]) ? string.Join(" ", quotes[f[1]].Select(p => p.ToString(CultureInfo.InvariantCulture)))
                            : "ERR no quote for " + f[1]);
                    else if ((o = account.Open.FirstOrDefault(x => x.Ticket.ToString() == f[1])) == null)
                        answer.Add("ERR no open order " + f[1]);
                    else if (f[0] == "CLOSE" && o.Type <= Op.Sell)
                    {
                        // The close price is taken as the client sends it, with no check against
                        // the quote, and the whole order closes. A real MT4 server fills at its
                        // own market price or requotes.
                        account.Open.Remove(o);
                        o.ClosePrice = Number(f[2]);
                        o.CloseTime = DateTime.Now;
                        o.Profit = Profit(o, o.ClosePrice);
                        account.History.Add(o);
                        answer.Add(o.ToString());
                    }
                    else if (f[0] == "DELETE" && o.Type > Op.Sell)
                        account.Open.Remove(o);
                    else
                        answer.Add("ERR cannot " + line);
                }
                foreach (string a in answer)
                    writer.WriteLine(a);
                writer.WriteLine("END");
            }
        }
    }
}
