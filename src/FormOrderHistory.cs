/*
 * Shows MT4 orders for the clients listed in ClientData.xml and can close them. The client box is
 * filled from the XML's active rows plus an "All" entry. Changing the client or the order filter,
 * or leaving the symbol box, reads the control values on the UI thread and starts a worker thread
 * running GetOrderHistory. That method logs into each matching active MT4 account, gathers open
 * orders and the last day's closed ones into one table, then filters it and binds it to the grid
 * through Invoke. The close button logs into the same accounts on the UI thread, closes or deletes
 * every open order, reports the result and reloads the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TradingAPI.MT4Server;
using ForexCopyTrading.Model;
namespace ForexCopyTrading
{
    public partial class FormOrderHistory : Form
    {
        /// <summary>
        /// Builds the controls, sets the bar to a small value and picks the "All" order filter. It
        /// then fills the client box, which starts the first load.
        /// </summary>
        public FormOrderHistory()
        {
            InitializeComponent();
            // The bar runs from 0 to 100. Each load starts it low, and the worker sets it to 100
            // when done.
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 1;
            // Setting this raises ddorderflag_SelectedIndexChanged. The client box has no
            // selection yet, so SelectedValue is null and no load starts. It also leaves
            // ddorderflag.Text as "All" for the first load.
            ddorderflag.SelectedIndex = 0;
            // The first load starts from bindClients on another thread and ends in Invoke, which
            // needs a window handle, so the handle is made before the load can finish.
            CreateHandle();
            bindClients();
            this.AutoScroll = true;
        }
        /// <summary>
        /// These are relative paths, so ReadXml resolves them against the process's current
        /// directory.
        /// </summary>
        string _Clientfilepath = "ClientData.xml";
        string _symbolfilepath = "SymbolData.xml";
        private void bindClients()
        {
            DataSet _dsClients = new DataSet();
            try
            {
                // A missing or unreadable file throws here, and the empty catch leaves the client
                // box without a data source.
                _dsClients.ReadXml(_Clientfilepath);
                DataRow _ClientRow;
                // Only rows whose Active value is exactly "YES" are listed. CopyToDataTable throws
                // when no row matches, which also ends in the catch and leaves the box empty.
                DataTable _Clients = _dsClients.Tables[0].Select("Active='YES'").CopyToDataTable();
                // The "All" row has only username set and is added last, so it appears at the end
                // of the list.
                _ClientRow = _Clients.NewRow();
                _ClientRow["username"] = "All";
                _Clients.Rows.Add(_ClientRow);
                // ValueMember is set before DataSource so that SelectedValue yields the username
                // string the handlers pass on.
                ddlClient.ValueMember = "username";
                ddlClient.DisplayMember = "username";
                // Binding selects the first row and raises SelectedIndexChanged, so the first load
                // is for the first active client, not for "All".
                ddlClient.DataSource = _Clients;
            }
            catch (Exception ex)
            {
            }
        }

       
        /// <summary>
        /// Runs on a worker thread and touches controls only inside Invoke. clientval picks the
        /// accounts, while searchsymbol and orderflag filter the view.
        /// </summary>
        void GetOrderHistory(String clientval, String searchsymbol,String dateto,String orderflag)
        {          
            // Columns added by name only are string-typed, so quantity, stoploss and the other
            // numbers are stored as text and the grid sorts them as text.
            DataTable dtOrder = new DataTable();
            dtOrder.Columns.Add("symbol");
            dtOrder.Columns.Add("client_id");
            dtOrder.Columns.Add("oms_order_id");
            dtOrder.Columns.Add("order_status");
            dtOrder.Columns.Add("quantity");
            dtOrder.Columns.Add("price");
            dtOrder.Columns.Add("transaction_type");
            dtOrder.Columns.Add("rejection_reason");
            dtOrder.Columns.Add("order_entry_time");
            dtOrder.Columns.Add("stoploss");
            dtOrder.Columns.Add("takeprofit");
            // The XML is read again on each call, so edits to the file are picked up on the next
            // load.
            DataSet _dsClients = new DataSet();
            _dsClients.ReadXml(_Clientfilepath);
            DataRow[] clientRows;
            // An empty value or "All" takes every row, including inactive and non-MT4 ones, which
            // the checks below skip. Any other value selects one username, with apostrophes
            // doubled, so ab'c becomes 'ab''c' in the filter.
            if (string.IsNullOrEmpty(clientval))
            {
                clientRows = _dsClients.Tables[0].Select(); 
            }
            else
            {
                if (clientval == "All")
                {
                    clientRows = _dsClients.Tables[0].Select();
                }
                else
                {
                     clientRows = _dsClients.Tables[0].Select("username='" + clientval.Replace("'", "''") + "'");
                }
            }
            // When no row matches, nothing is bound, and only the bar is completed below.
            if (clientRows.Length != 0)
            {
                for (int i = 0; i < clientRows.Length; i++)
                {
                DataRow clientRow = clientRows[i];
                String clientname = clientRow["clientname"].ToString();
                String username = clientRow["username"].ToString();
                // The stored password is passed through Model.Common.Decryptdata before it is used
                // to log in.
                String password = Model.Common.Decryptdata(clientRow["password"].ToString());
                String isActive = clientRow["Active"].ToString();
                String exchange = clientRow["Exchange"].ToString();
                String server = clientRow["server"].ToString();
                // Only rows whose Exchange is "MT4" and whose Active is "YES" are contacted. Both
                // comparisons are case-sensitive.
                if (exchange.Equals("MT4"))
                {
                    if (isActive.Equals("YES"))
                    {
                        // The server column names a file under config beside the executable.
                        // LoadSrv reads it, and only the main server's host and port are used.
                        string path = Application.StartupPath + "/config/" + server;
                        Server[] _MT4srvs;

                        MainServer primary = QuoteClient.LoadSrv(path, out _MT4srvs);
                        String serveraddress = primary.Host;
                        // username serves as the numeric account login, and Convert.ToInt32 throws
                        // on any other text.
                        QuoteClient QC = new QuoteClient(Convert.ToInt32(username), password, serveraddress, primary.Port);
                        QC.Connect();
                        // An account that fails to connect without throwing adds no rows.
                        if (QC.Connected)
                        {
                            foreach (Order o in QC.GetOpenedOrders())
                            {
                                DataRow dr = dtOrder.NewRow();
                                String symbol = o.Symbol;
                                String client_id = clientname;
                                String oms_order_id = o.Ticket.ToString();
                                // Open orders get the status "Open" and history entries get
                                // "Close". These are the values the orderflag filter compares
                                // against.
                                String order_status = "Open";
                                double quantity = o.Lots;
                                String price = o.OpenPrice.ToString();
                                String transaction_type = o.Type.ToString();

                                String comment = o.Comment;
                                String order_entry_time = o.OpenTime.ToString();
                                
                                
                                dr["symbol"] = symbol;
                                dr["client_id"] = client_id;
                                dr["oms_order_id"] = oms_order_id;
                                dr["order_status"] = order_status;
                                dr["quantity"] = quantity;
                                dr["price"] = price;
                                dr["transaction_type"] = transaction_type;
                                dr["rejection_reason"] = comment;
                                dr["order_entry_time"] = order_entry_time;
                                dr["stoploss"] = o.StopLoss;
                                dr["takeprofit"] = o.Profit;
                                dtOrder.Rows.Add(dr);
                            }
                            // The history window is the 24 hours before now. For example, a load
                            // at 10:00 covers 10:00 the previous day to 10:00 today.
                            DateTime start = DateTime.Now.AddDays(-1);
                            DateTime end = DateTime.Now;                            
                            foreach (Order o in QC.DownloadOrderHistory(start, end))
                            {
                                // Entries whose type prints as Balance are left out, which keeps
                                // only order records.
                                if (o.Type.ToString() != "Balance")
                                {
                                    DataRow dr = dtOrder.NewRow();
                                    String symbol = o.Symbol;
                                    String client_id = clientname;
                                    String oms_order_id = o.Ticket.ToString();
                                    String order_status = "Close";
                                    double quantity = o.Lots;
                                    String price = o.OpenPrice.ToString();
                                    String transaction_type = o.Type.ToString();

                                    String comment = o.Comment;
                                    String order_entry_time = o.OpenTime.ToString();


                                    dr["symbol"] = symbol;
                                    dr["client_id"] = client_id;
                                    dr["oms_order_id"] = oms_order_id;
                                    dr["order_status"] = order_status;
                                    dr["quantity"] = quantity;
                                    dr["price"] = price;
                                    dr["transaction_type"] = transaction_type;
                                    dr["rejection_reason"] = comment;
                                    dr["order_entry_time"] = order_entry_time;
                                    dr["stoploss"] = o.StopLoss;
                                    dr["takeprofit"] = o.Profit;
                                    dtOrder.Rows.Add(dr);
                                }
                            }
                        }
                        // Disconnect follows both queries and runs even when Connect did not
                        // succeed.
                        QC.Disconnect();
                    }
                }
                }
                
                // The grid is bound even when no row is gathered, so it never keeps the previous
                // client's orders.
                if (dtOrder != null)
                {
                    // orderflag is the combo text "All", "Open" or "Close". For "Close" with the
                    // search "EUR", the filter becomes order_status='Close' and symbol like
                    // '%EUR%'.
                    if(!orderflag.Equals("All"))
                    {
                        // DefaultView belongs to the table built in this call, so each load starts
                        // from an unfiltered view.
                        DataView dvdata = dtOrder.DefaultView;
                        if (!searchsymbol.Equals(""))
                        {
                            dvdata.RowFilter = "order_status='" + orderflag.Replace("'", "''") + "' and symbol like '%" + searchsymbol.Replace("'", "''") + "%'";
                        }
                        else
                        {
                            dvdata.RowFilter = "order_status='" + orderflag.Replace("'", "''") + "'";
                        }
                        // Invoke runs the binding on the UI thread and blocks this worker until it
                        // finishes.
                        dataGridView1.Invoke((MethodInvoker)delegate ()
                        {
                            dataGridView1.DataSource = dvdata;
                                progressBar1.Value = 100;
                        });
                    }
                    else
                    {
                        DataView dvdata = dtOrder.DefaultView;
                        if (!searchsymbol.Equals(""))
                        {
                            // In "All" mode only the symbol filter applies to the view.
                            dvdata.RowFilter = "symbol like '%" + searchsymbol.Replace("'", "''") + "%'";
                            dataGridView1.Invoke((MethodInvoker)delegate ()
                            {
                                dataGridView1.DataSource = dvdata;
                                progressBar1.Value = 100;
                            });
                        }
                        else
                        {
                            dataGridView1.Invoke((MethodInvoker)delegate ()
                            {
                                // With no filters, the table itself is bound and shows every
                                // gathered row.
                                dataGridView1.DataSource = dtOrder;
                                progressBar1.Value = 100;
                            });
                        }
                    }                    
                }
            }
            else
            {
            }
            // Runs on every path, including when no client row matched, so the bar always reaches
            // 100.
            this.Invoke((MethodInvoker)delegate ()
            {
                progressBar1.Value = 100;
            });
        }

        /// <summary>
        /// Control values are read here on the UI thread and copied into locals for the worker.
        /// Nothing cancels an earlier worker, so when loads overlap, the last one to finish fills
        /// the grid.
        /// </summary>
        private void ddlClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 5;
            string ddlval = ddlClient.SelectedValue.ToString();
            string orderflag = ddorderflag.Text;
            String searchsymbol = txtsearchSymbol.Text.ToString();
            System.Threading.Thread t = new System.Threading.Thread(() => GetOrderHistory(ddlval, searchsymbol, "", orderflag));
            t.Start();
        }

        /// <summary>
        /// Follows the same flow as the client handler and passes an empty dateto.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 5;
            string ddlval = ddlClient.SelectedValue.ToString();
            string dateto = "";
            String searchsymbol = this.txtsearchSymbol.Text.ToString();
            String orderflag = ddorderflag.Text;
            System.Threading.Thread t = new System.Threading.Thread(() => GetOrderHistory(ddlval, searchsymbol, dateto, orderflag));
            t.Start();
        }

        private void chkdeactive_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        

        /// <summary>
        /// Runs on the UI thread, so the form does not respond while it connects to each account
        /// and closes orders.
        /// </summary>
        private void btnCloseOrders_Click(object sender, EventArgs e)
        {
            // As in the other handlers, SelectedValue is null while no client is selected in the box.
            if (ddlClient.SelectedValue == null) return;
            string ddlval = ddlClient.SelectedValue.ToString();
            // Client rows come from a fresh read of the XML and are chosen by the same rules as in
            // GetOrderHistory.
            DataSet _dsClients = new DataSet();
            _dsClients.ReadXml(_Clientfilepath);
            DataRow[] clientRows;
            // Orders and accounts left open, and whether any account was reached at all.
            String notClosed = "";
            bool anyConnected = false;

            // As on the load path, "All" selects every row.
            if (string.IsNullOrEmpty(ddlval) || ddlval == "All")
            {
                clientRows = _dsClients.Tables[0].Select();
            }
            else
            {
                clientRows = _dsClients.Tables[0].Select("username='" + ddlval.Replace("'", "''") + "'");
            }

            if (clientRows.Length != 0)
            {
                for (int i = 0; i < clientRows.Length; i++)
                {
                DataRow clientRow = clientRows[i];
                String clientname = clientRow["clientname"].ToString();
                String username = clientRow["username"].ToString();
                String password = Model.Common.Decryptdata(clientRow["password"].ToString());
                String isActive = clientRow["Active"].ToString();
                String exchange = clientRow["Exchange"].ToString();
                String server = clientRow["server"].ToString();
                if (exchange.Equals("MT4"))
                {
                    if (isActive.Equals("YES"))
                    {
                        string path = Application.StartupPath + "/config/" + server;                       
                        Server[] _MT4srvs;

                        MainServer primary = QuoteClient.LoadSrv(path, out _MT4srvs);
                        String serveraddress = primary.Host;
                        QuoteClient QC = new QuoteClient(Convert.ToInt32(username), password, serveraddress, primary.Port);
                        QC.Connect();

                        if (QC.Connected)
                        {
                            // Marks that at least one account was reached, which the final message
                            // needs in order to report success.
                            anyConnected = true;
                            foreach (Order order in QC.GetOpenedOrders())
                            {
                                try
                                {
                                    // A new OrderClient is made for each order inside the try, so
                                    // a failure on one order is recorded and the loop goes on.
                                    OrderClient orderClient = new OrderClient(QC);
                                    if (order.Type == Op.Buy)
                                    {
                                        // A buy position is closed at the current bid, and a sell
                                        // position at the ask.
                                        double MarketPrice = QC.GetQuote(order.Symbol, 10000).Bid;
                                        Order result = orderClient.OrderClose(
                                            order.Symbol,
                                            order.Ticket,
                                            order.Lots,
                                            MarketPrice,
                                            100
                                        );
                                    }
                                    else if (order.Type == Op.Sell)
                                    {
                                        double MarketPrice = QC.GetQuote(order.Symbol, 10000).Ask;
                                        Order result = orderClient.OrderClose(
                                            order.Symbol,
                                            order.Ticket,
                                            order.Lots,
                                            MarketPrice,
                                            100
                                        );
                                    }
                                    else
                                    {                                       

                                    // Any other order type is deleted rather than closed, and only
                                    // this branch prints to the console.
                                    orderClient.OrderDelete(
                                        order.Ticket,
                                        order.Type,
                                        order.Symbol,
                                        order.Lots,
                                        order.OpenPrice
                                    );
                                    Console.WriteLine("Closed " + order.Ticket);
                                }
                            }
                                catch (Exception ex)
                                {
                                    // The ticket is appended, and the loop continues with the next
                                    // order.
                                    notClosed += " order " + order.Ticket;
                                }
                            }
                        }
                        else
                        {
                            // An account that could not be reached is recorded by its username.
                            notClosed += " account " + username;
                        }
                        QC.Disconnect();
                    }
                }
                }
                // Success is reported only if some account connected and nothing was recorded.
                // With no active MT4 account, anyConnected stays false and the text is "Orders not
                // closed:" with nothing after it.
                MessageBox.Show(anyConnected && notClosed == "" ? "All order Closed" : "Orders not closed:" + notClosed);
            }
            else
            {
            }
            // The grid is reloaded on a worker thread with the current filters, even when no
            // client row matched and no message was shown.
            string ddlval1 = ddlClient.SelectedValue.ToString();
            string orderflag = ddorderflag.Text;
            String searchsymbol = this.txtsearchSymbol.Text.ToString();
            System.Threading.Thread t = new System.Threading.Thread(() => GetOrderHistory(ddlval1, searchsymbol, "", orderflag));
            t.Start();
        }

        /// <summary>
        /// The null check skips the load while the client box has no selection, as during
        /// construction.
        /// </summary>
        private void ddorderflag_SelectedIndexChanged(object sender, EventArgs e)
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 5;          
            if (ddlClient.SelectedValue != null)
            {
                String searchsymbol = txtsearchSymbol.Text.ToString();
                string clientval = ddlClient.SelectedValue.ToString();
                string orderflag = ddorderflag.Text;
                System.Threading.Thread t = new System.Threading.Thread(() => GetOrderHistory(clientval, searchsymbol, "", orderflag));
                t.Start();
            }
        }

        /// <summary>
        /// The symbol search runs when focus leaves the box, not on each keystroke. An empty box
        /// means no symbol filter.
        /// </summary>
        private void txtsearchSymbol_Leave(object sender, EventArgs e)
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 5;
            if (ddlClient.SelectedValue != null)
            {
                String searchsymbol = txtsearchSymbol.Text.ToString();
                string clientval = ddlClient.SelectedValue.ToString();
                string orderflag = ddorderflag.Text;
                System.Threading.Thread t = new System.Threading.Thread(() => GetOrderHistory(clientval, searchsymbol, "", orderflag));
                t.Start();
            }
        }
    }
}
