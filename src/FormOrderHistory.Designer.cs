namespace ForexCopyTrading
{
    partial class FormOrderHistory
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOrderHistory));
            this.ddlClient = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.ddorderflag = new System.Windows.Forms.ComboBox();
            this.btnCloseOrders = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.txtsearchSymbol = new System.Windows.Forms.TextBox();
            this.panel4.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // ddlClient
            // 
            this.ddlClient.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.ddlClient.FormattingEnabled = true;
            this.ddlClient.Items.AddRange(new object[] {
            "Spot",
            "Future"});
            this.ddlClient.Location = new System.Drawing.Point(186, 12);
            this.ddlClient.Name = "ddlClient";
            this.ddlClient.Size = new System.Drawing.Size(165, 27);
            this.ddlClient.TabIndex = 78;
            this.ddlClient.SelectedIndexChanged += new System.EventHandler(this.ddlClient_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.Font = new System.Drawing.Font("Century Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(100, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 28);
            this.label3.TabIndex = 80;
            this.label3.Text = "Client";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.txtsearchSymbol);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.ddorderflag);
            this.panel4.Controls.Add(this.btnCloseOrders);
            this.panel4.Controls.Add(this.ddlClient);
            this.panel4.Controls.Add(this.label3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1190, 51);
            this.panel4.TabIndex = 76;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.Font = new System.Drawing.Font("Century Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(394, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 28);
            this.label1.TabIndex = 83;
            this.label1.Text = "Orders";
            // 
            // ddorderflag
            // 
            this.ddorderflag.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.ddorderflag.FormattingEnabled = true;
            this.ddorderflag.Items.AddRange(new object[] {
            "All",
            "Open",
            "Close"});
            this.ddorderflag.Location = new System.Drawing.Point(495, 13);
            this.ddorderflag.Name = "ddorderflag";
            this.ddorderflag.Size = new System.Drawing.Size(165, 27);
            this.ddorderflag.TabIndex = 82;
            this.ddorderflag.SelectedIndexChanged += new System.EventHandler(this.ddorderflag_SelectedIndexChanged);
            // 
            // btnCloseOrders
            // 
            this.btnCloseOrders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCloseOrders.BackColor = System.Drawing.Color.SeaGreen;
            this.btnCloseOrders.FlatAppearance.BorderSize = 0;
            this.btnCloseOrders.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseOrders.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseOrders.ForeColor = System.Drawing.Color.White;
            this.btnCloseOrders.Location = new System.Drawing.Point(1014, 10);
            this.btnCloseOrders.Name = "btnCloseOrders";
            this.btnCloseOrders.Size = new System.Drawing.Size(164, 27);
            this.btnCloseOrders.TabIndex = 81;
            this.btnCloseOrders.Text = "Close Orders";
            this.btnCloseOrders.UseVisualStyleBackColor = false;
            this.btnCloseOrders.Click += new System.EventHandler(this.btnCloseOrders_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 428);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1190, 22);
            this.statusStrip1.TabIndex = 78;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 51);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1190, 377);
            this.dataGridView1.TabIndex = 77;
            // 
            // txtsearchSymbol
            // 
            this.txtsearchSymbol.Location = new System.Drawing.Point(703, 14);
            this.txtsearchSymbol.Multiline = true;
            this.txtsearchSymbol.Name = "txtsearchSymbol";
            this.txtsearchSymbol.Size = new System.Drawing.Size(182, 28);
            this.txtsearchSymbol.TabIndex = 84;
            this.txtsearchSymbol.Leave += new System.EventHandler(this.txtsearchSymbol_Leave);
            // 
            // FormOrderHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1190, 450);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormOrderHistory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Order History";
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox ddlClient;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnCloseOrders;
        private System.Windows.Forms.ComboBox ddorderflag;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtsearchSymbol;
    }
}
