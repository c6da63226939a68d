namespace ForexCopyTrading
{
    partial class FrmMain
    {
        private void InitializeComponent()
        {
            this.btnOrderHistory = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOrderHistory
            // 
            this.btnOrderHistory.Location = new System.Drawing.Point(12, 12);
            this.btnOrderHistory.Name = "btnOrderHistory";
            this.btnOrderHistory.Size = new System.Drawing.Size(164, 27);
            this.btnOrderHistory.TabIndex = 0;
            this.btnOrderHistory.Text = "Order History";
            this.btnOrderHistory.Click += new System.EventHandler(this.btnOrderHistory_Click);
            // 
            // FrmMain
            // 
            this.ClientSize = new System.Drawing.Size(300, 100);
            this.Controls.Add(this.btnOrderHistory);
            this.Name = "FrmMain";
            this.Text = "ForexCopyTrading";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnOrderHistory;
    }
}
