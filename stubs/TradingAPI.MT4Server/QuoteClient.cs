// Stand-in for the TradingAPI.MT4Server library, which no registry serves: only the members that
// ForexCopyTrading calls. It talks a plain line protocol to the stand-in MT4 server in stubs/MT4StandIn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;

namespace TradingAPI.MT4Server
{
    public enum Op { Buy, Sell, BuyLimit, SellLimit, BuyStop, SellStop, Balance }

    public class Server
    {
        public string Host;
        public int Port;
    }

    public class MainServer : Server { }

    public class Quote
    {
        public double Bid;
        public double Ask;
    }

    public class Order
    {
        public int Ticket;
        public Op Type;
        public string Symbol;
        public double Lots, OpenPrice, StopLoss, ClosePrice, Profit;
        public DateTime OpenTime, CloseTime;
        public string Comment = "";

        // One line of the protocol: ticket type symbol lots open-price stop-loss close-price profit
        // open-ticks close-ticks.
        public override string ToString()
        {
            return string.Join(" ", Ticket, Type, Symbol, Lots.ToString(CultureInfo.InvariantCulture),
                OpenPrice.ToString(CultureInfo.InvariantCulture), StopLoss.ToString(CultureInfo.InvariantCulture),
                ClosePrice.ToString(CultureInfo.InvariantCulture), Profit.ToString(CultureInfo.InvariantCulture),
                OpenTime.Ticks, CloseTime.Ticks);
        }

        public static Order Parse(string line)
        {
            string[] f = line.Split(' ');
            return new Order
            {
                Ticket = int.Parse(f[0]), Type = (Op)Enum.Parse(typeof(Op), f[1]), Symbol = f[2],
                Lots = double.Parse(f[3], CultureInfo.InvariantCulture), OpenPrice = double.Parse(f[4], CultureInfo.InvariantCulture),
                StopLoss = double.Parse(f[5], CultureInfo.InvariantCulture), ClosePrice = double.Parse(f[6], CultureInfo.InvariantCulture),
                Profit = double.Parse(f[7], CultureInfo.InvariantCulture),
                OpenTime = new DateTime(long.Parse(f[8])), CloseTime = new DateTime(long.Parse(f[9]))
            };
        }
    }

    public class QuoteClient
    {
        readonly int user;
        readonly string password, host;
        readonly int port;
        TcpClient tcp;
        StreamReader reader;
        StreamWriter writer;

        public bool Connected { get; private set; }

        public QuoteClient(int user, string password, string host, int port)
        {
            this.user = user;
            this.password = password;
            this.host = host;
            this.port = port;
        }

        /// <summary>
        /// Reads a server file: one "host:port" a line, the primary server first, then the others.
        /// </summary>
        public static MainServer LoadSrv(string path, out Server[] others)
        {
            Server[] all = File.ReadAllLines(path).Where(l => l.Trim() != "").Select(l =>
            {
                string[] hp = l.Trim().Split(':');
                return new Server { Host = hp[0], Port = int.Parse(hp[1]) };
            }).ToArray();
            others = all.Skip(1).ToArray();
            return new MainServer { Host = all[0].Host, Port = all[0].Port };
        }

        /// <summary>
        /// Logs in; a refused login or an unreachable server leaves Connected false.
        /// </summary>
        public void Connect()
        {
            try
            {
                tcp = new TcpClient(host, port);
                reader = new StreamReader(tcp.GetStream());
                writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
                Connected = Ask("LOGIN " + user + " " + password)[0] == "OK";
            }
            catch (SocketException)
            {
                Connected = false;
            }
        }

        public void Disconnect()
        {
            if (tcp != null)
                tcp.Close();
            Connected = false;
        }

        // Sends one command and reads the answer up to its END line; an ERR answer throws.
        internal List<string> Ask(string command)
        {
            writer.WriteLine(command);
            List<string> lines = new List<string>();
            for (string l = reader.ReadLine(); l != "END"; l = reader.ReadLine())
            {
                if (l == null || l.StartsWith("ERR"))
                    throw new IOException("MT4 server: " + (l ?? "connection closed") + " for " + command);
                lines.Add(l);
            }
            return lines;
        }

        public Order[] GetOpenedOrders()
        {
            return Ask("OPEN").Select(Order.Parse).ToArray();
        }

        public Order[] DownloadOrderHistory(DateTime from, DateTime to)
        {
            return Ask("HISTORY " + from.Ticks + " " + to.Ticks).Select(Order.Parse).ToArray();
        }

        public Quote GetQuote(string symbol, int timeout)
        {
            string[] q = Ask("QUOTE " + symbol)[0].Split(' ');
            return new Quote { Bid = double.Parse(q[0], CultureInfo.InvariantCulture), Ask = double.Parse(q[1], CultureInfo.InvariantCulture) };
        }
    }

    public class OrderClient
    {
        readonly QuoteClient client;

        public OrderClient(QuoteClient client)
        {
            this.client = client;
        }

        public Order OrderClose(string symbol, int ticket, double lots, double price, int slippage)
        {
            // Lots and slippage are ignored, so the whole order always closes at the given price.
            // In MT4, lots may be smaller than the order's to close only part of it, and slippage
            // bounds how far the fill may stray.
            return Order.Parse(client.Ask("CLOSE " + ticket + " " + price.ToString(CultureInfo.InvariantCulture))[0]);
        }

        public void OrderDelete(int ticket, Op type, string symbol, double lots, double price)
        {
            client.Ask("DELETE " + ticket);
        }
    }
}
