using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using MT4StandIn;
using Xunit;

namespace ForexCopyTrading.Tests
{
    /// <summary>
    /// Opens Order History from the main window against a stand-in MT4 server of its own.
    /// </summary>
    public class OrderHistoryTests
    {
        // Alice has open, pending, recently closed, older closed and Balance entries; Bob's stored
        // password is not the server's; Dan's one order has no quote; Carol is inactive.
        const string ServerData = @"account 1001 alice01
account 1002 bob02
account 1003 dan03
account 1004 carol04
quote EURUSD 1.0850 1.0852
quote GBPUSD 1.2710 1.2713
order 1001 5001 Buy EURUSD 0.10 1.0800 1.0750 30
order 1001 5002 Sell GBPUSD 0.20 1.2750 1.2800 20
order 1001 5003 BuyLimit EURUSD 0.50 1.0700 0 2
order 1001 5004 Buy GBPUSD 0.10 1.2650 0 40 3 1.2700
order 1001 5005 Sell EURUSD 0.10 1.0900 0 50 30 1.0850
order 1001 5006 Balance - 0 0 0 5 5 0
order 1002 6001 Buy EURUSD 0.10 1.0800 0 3
order 1003 8001 Buy XAUUSD 0.10 2000.00 0 3
order 1004 7001 Buy EURUSD 0.10 1.0800 0 3";

        /// <summary>
        /// Builds one ClientData.xml entry whose password is the UTF-8 text in Base64, the form
        /// that Common.Decryptdata reads back.
        /// </summary>
        static string Client(string name, int login, string password, string active)
        {
            return "<Client><clientname>" + name + "</clientname><username>" + login + "</username><password>"
                + Convert.ToBase64String(Encoding.UTF8.GetBytes(password)) + "</password><Active>" + active
                + "</Active><Exchange>MT4</Exchange><server>test.srv</server></Client>";
        }

        FormOrderHistory form;
        readonly int port;

        public OrderHistoryTests()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fct-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "server.txt"), ServerData);
            // Port 0 lets the system pick a free port, which is read back from the listener so the
            // server file can name it.
            port = ((IPEndPoint)StandInServer.Start(Path.Combine(dir, "server.txt"), 0).LocalEndpoint).Port;
            Directory.CreateDirectory(Application.StartupPath + "/config");
            File.WriteAllText(Application.StartupPath + "/config/test.srv", "127.0.0.1:" + port + "\n");
            File.WriteAllText(Path.Combine(dir, "ClientData.xml"), "<Clients>" + Client("Alice", 1001, "alice01", "YES")
                + Client("Bob", 1002, "wrong", "YES") + Client("Dan", 1003, "dan03", "YES") + Client("Carol", 1004, "carol04", "NO") + "</Clients>");
            Environment.CurrentDirectory = dir;

            FrmMain main = new FrmMain();
            main.Show();
            Ui.Find<Button>(main, "btnOrderHistory").PerformClick();
            // Last picks the window just opened, because windows from earlier tests are never
            // closed and stay in OpenForms.
            form = Application.OpenForms.OfType<FormOrderHistory>().Last();
        }

        // The grid's rows as "ticket status" sorted, once they match or ten seconds have passed.
        string Grid(string expected)
        {
            // Returning rows() after the wait lets Assert.Equal report the actual rows when they
            // never match. Calls that ignore the result only wait for a load to finish.
            DataGridView grid = Ui.Find<DataGridView>(form, "dataGridView1");
            Func<string> rows = () => string.Join(",", grid.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells["oms_order_id"].Value + " " + r.Cells["order_status"].Value).OrderBy(r => r));
            Ui.Wait(() => rows() == expected);
            return rows();
        }

        ComboBox Box(string name)
        {
            return Ui.Find<ComboBox>(form, name);
        }

        [Fact]
        public void ClientListHoldsTheActiveClientsAndAll()
        {
            // Carol is absent because she is not Active, and "All" follows the logins. The items
            // are DataRowViews, so the list is bound to a table.
            Assert.Equal(new[] { "1001", "1002", "1003", "All" }, Box("ddlClient").Items.Cast<System.Data.DataRowView>().Select(r => r["username"]));
        }

        [Fact]
        public void LoadShowsOpenAndLastDayClosedOrdersAndTheStatusFilters()
        {
            // A load that ends before the window is shown still reaches the grid.
            form = new FormOrderHistory();
            System.Threading.Thread.Sleep(1000);
            form.Show();
            // 5004 closed 3 hours ago and is shown, while 5005 closed 30 hours ago and is not.
            // 5006, a Balance entry closed 5 hours ago, is absent too. The pending BuyLimit 5003
            // counts as Open.
            Assert.Equal("5001 Open,5002 Open,5003 Open,5004 Close", Grid("5001 Open,5002 Open,5003 Open,5004 Close"));
            Box("ddorderflag").SelectedItem = "Open";
            Assert.Equal("5001 Open,5002 Open,5003 Open", Grid("5001 Open,5002 Open,5003 Open"));
            Box("ddorderflag").SelectedItem = "Close";
            Assert.Equal("5004 Close", Grid("5004 Close"));
            // Each load disconnects the accounts it connected.
            Assert.Equal(0, IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == port && c.State == TcpState.Established));
        }

        [Fact]
        public void SymbolSearchNarrowsTheGridWithStatusAll()
        {
            Grid("5001 Open,5002 Open,5003 Open,5004 Close");
            TextBox search = Ui.Find<TextBox>(form, "txtsearchSymbol");
            search.Text = "GBP";
            // Setting Text raises no Leave event, so OnLeave is invoked through reflection to
            // start the filter. Both 5002 and 5004 are GBPUSD orders.
            typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(search, new object[] { EventArgs.Empty });
            Assert.Equal("5002 Open,5004 Close", Grid("5002 Open,5004 Close"));
        }

        [Fact]
        public void CloseOrdersClosesAtTheMarketSideDeletesPendingOrdersAndReportsWhatItCannotClose()
        {
            Grid("5001 Open,5002 Open,5003 Open,5004 Close");
            // 5003 is a pending BuyLimit, so it is deleted rather than closed and leaves the grid.
            Assert.Equal(new[] { "All order Closed" }, Ui.Shown(Ui.Find<Button>(form, "btnCloseOrders").PerformClick));
            Assert.Equal("5001 Close,5002 Close,5004 Close", Grid("5001 Close,5002 Close,5004 Close"));
            // The buy closed at the bid 1.0850 and the sell at the ask 1.2713.
            DataGridView grid = Ui.Find<DataGridView>(form, "dataGridView1");
            Assert.Equal(new[] { "50", "74" }, grid.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells["oms_order_id"].Value != "5004")
                .OrderBy(r => r.Cells["oms_order_id"].Value).Select(r => r.Cells["takeprofit"].Value));
            // All reaches every client, but Bob's login is refused and Dan's order has no quote.
            Box("ddlClient").SelectedIndex = 3;
            Grid("5001 Close,5002 Close,5004 Close,8001 Open");
            Assert.Equal(new[] { "Orders not closed: account 1002 order 8001" }, Ui.Shown(Ui.Find<Button>(form, "btnCloseOrders").PerformClick));
            Assert.Equal("5001 Close,5002 Close,5004 Close,8001 Open", Grid("5001 Close,5002 Close,5004 Close,8001 Open"));
        }

        [Fact]
        public void RefusedLoginAddsNoRowsAndClearsTheGrid()
        {
            Grid("5001 Open,5002 Open,5003 Open,5004 Close");
            // Index 1 is Bob, whose login the server refuses.
            Box("ddlClient").SelectedIndex = 1;
            Assert.Equal("", Grid(""));
        }
    }
}
