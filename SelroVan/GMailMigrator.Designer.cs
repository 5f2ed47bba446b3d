namespace SelroVan
{
    partial class GMailMigrator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMailMigrator));
            this.btn_cancel = new System.Windows.Forms.Button();
            this.migrate_btn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listOutlookProgress = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumnFolder = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnSaved = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnFound = new BrightIdeasSoftware.OLVColumn();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.status_lbl = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listView_mailbox = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumnMailbox = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnDestination = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnStatus = new BrightIdeasSoftware.OLVColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listOutlookProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listView_mailbox)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.Gray;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Font = new System.Drawing.Font(a.ch.ale(), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_cancel.ForeColor = System.Drawing.Color.White;
            this.btn_cancel.Location = new System.Drawing.Point(349, 501);
            this.btn_cancel.Name = a.ch.bhn();
            this.btn_cancel.Size = new System.Drawing.Size(96, 38);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = a.ch.bha();
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // migrate_btn
            // 
            this.migrate_btn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(140)))), ((int)(((byte)(186)))));
            this.migrate_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.migrate_btn.Font = new System.Drawing.Font(a.ch.ale(), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.migrate_btn.ForeColor = System.Drawing.Color.White;
            this.migrate_btn.Location = new System.Drawing.Point(216, 501);
            this.migrate_btn.Name = a.ch.bho();
            this.migrate_btn.Size = new System.Drawing.Size(127, 38);
            this.migrate_btn.TabIndex = 0;
            this.migrate_btn.Text = a.ch.bhp();
            this.migrate_btn.UseVisualStyleBackColor = false;
            this.migrate_btn.Click += new System.EventHandler(this.pst_dec_btn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView_mailbox);
            this.groupBox1.Controls.Add(this.listOutlookProgress);
            this.groupBox1.Controls.Add(this.progressBar);
            this.groupBox1.Controls.Add(this.status_lbl);
            this.groupBox1.ForeColor = System.Drawing.Color.Gray;
            this.groupBox1.Location = new System.Drawing.Point(5, 12);
            this.groupBox1.Name = a.ch.bhq();
            this.groupBox1.Size = new System.Drawing.Size(663, 465);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            // 
            // listOutlookProgress
            // 
            this.listOutlookProgress.AllColumns.Add(this.olvColumnFolder);
            this.listOutlookProgress.AllColumns.Add(this.olvColumnSaved);
            this.listOutlookProgress.AllColumns.Add(this.olvColumnFound);
            this.listOutlookProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listOutlookProgress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnFolder,
            this.olvColumnSaved,
            this.olvColumnFound});
            this.listOutlookProgress.Cursor = System.Windows.Forms.Cursors.Default;
            this.listOutlookProgress.FullRowSelect = true;
            this.listOutlookProgress.GridLines = true;
            this.listOutlookProgress.HideSelection = false;
            this.listOutlookProgress.Location = new System.Drawing.Point(13, 220);
            this.listOutlookProgress.Name = a.ch.bhr();
            this.listOutlookProgress.ShowGroups = false;
            this.listOutlookProgress.Size = new System.Drawing.Size(641, 190);
            this.listOutlookProgress.TabIndex = 10;
            this.listOutlookProgress.UseCompatibleStateImageBehavior = false;
            this.listOutlookProgress.View = System.Windows.Forms.View.Details;
            this.listOutlookProgress.VirtualMode = true;
            // 
            // olvColumnFolder
            // 
            this.olvColumnFolder.AspectName = a.ch.bhs();
            this.olvColumnFolder.CellPadding = null;
            this.olvColumnFolder.FillsFreeSpace = true;
            this.olvColumnFolder.MinimumWidth = 200;
            this.olvColumnFolder.Text = a.ch.bht();
            this.olvColumnFolder.Width = 281;
            // 
            // olvColumnSaved
            // 
            this.olvColumnSaved.AspectName = a.ch.bhu();
            this.olvColumnSaved.CellPadding = null;
            this.olvColumnSaved.Text = a.ch.bhv();
            this.olvColumnSaved.Width = 139;
            // 
            // olvColumnFound
            // 
            this.olvColumnFound.AspectName = a.ch.bhw();
            this.olvColumnFound.CellPadding = null;
            this.olvColumnFound.Text = a.ch.bhx();
            this.olvColumnFound.Width = 115;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(13, 442);
            this.progressBar.Name = a.ch.bhy();
            this.progressBar.Size = new System.Drawing.Size(637, 12);
            this.progressBar.TabIndex = 1;
            // 
            // status_lbl
            // 
            this.status_lbl.AutoSize = true;
            this.status_lbl.Location = new System.Drawing.Point(14, 419);
            this.status_lbl.Name = a.ch.bhz();
            this.status_lbl.Size = new System.Drawing.Size(67, 13);
            this.status_lbl.TabIndex = 0;
            this.status_lbl.Text = a.ch.bia();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.Location = new System.Drawing.Point(1, 491);
            this.panel1.Name = a.ch.bib();
            this.panel1.Size = new System.Drawing.Size(673, 1);
            this.panel1.TabIndex = 44;
            // 
            // listView_mailbox
            // 
            this.listView_mailbox.AllColumns.Add(this.olvColumnMailbox);
            this.listView_mailbox.AllColumns.Add(this.olvColumnDestination);
            this.listView_mailbox.AllColumns.Add(this.olvColumnStatus);
            this.listView_mailbox.AllowColumnReorder = true;
            this.listView_mailbox.AllowDrop = true;
            this.listView_mailbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView_mailbox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnMailbox,
            this.olvColumnDestination,
            this.olvColumnStatus});
            this.listView_mailbox.Cursor = System.Windows.Forms.Cursors.Default;
            this.listView_mailbox.FullRowSelect = true;
            this.listView_mailbox.GridLines = true;
            this.listView_mailbox.HeaderWordWrap = true;
            this.listView_mailbox.HideSelection = false;
            this.listView_mailbox.IncludeColumnHeadersInCopy = true;
            this.listView_mailbox.Location = new System.Drawing.Point(13, 19);
            this.listView_mailbox.Name = a.ch.bdj();
            this.listView_mailbox.RowHeight = 20;
            this.listView_mailbox.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.listView_mailbox.ShowGroups = false;
            this.listView_mailbox.ShowImagesOnSubItems = true;
            this.listView_mailbox.Size = new System.Drawing.Size(637, 184);
            this.listView_mailbox.TabIndex = 11;
            this.listView_mailbox.UseCompatibleStateImageBehavior = false;
            this.listView_mailbox.UseSubItemCheckBoxes = true;
            this.listView_mailbox.View = System.Windows.Forms.View.Details;
            this.listView_mailbox.VirtualMode = true;
            // 
            // olvColumnMailbox
            // 
            this.olvColumnMailbox.AspectName = a.ch.bic();
            this.olvColumnMailbox.CellPadding = null;
            this.olvColumnMailbox.Text = a.ch.bid();
            this.olvColumnMailbox.Width = 215;
            // 
            // olvColumnDestination
            // 
            this.olvColumnDestination.AspectName = a.ch.bie();
            this.olvColumnDestination.CellPadding = null;
            this.olvColumnDestination.Text = a.ch.bif();
            this.olvColumnDestination.Width = 189;
            // 
            // olvColumnStatus
            // 
            this.olvColumnStatus.AspectName = a.ch.big();
            this.olvColumnStatus.CellPadding = null;
            this.olvColumnStatus.Text = a.ch.big();
            this.olvColumnStatus.Width = 64;
            // 
            // GMailMigrator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(676, 551);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.migrate_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(a.ch.ami())));
            this.MaximizeBox = false;
            this.Name = a.ch.bih();
            this.Text = a.ch.bii();
            this.Load += new System.EventHandler(this.GMailMigrator_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listOutlookProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listView_mailbox)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button migrate_btn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private BrightIdeasSoftware.FastObjectListView listOutlookProgress;
        private BrightIdeasSoftware.OLVColumn olvColumnFolder;
        private BrightIdeasSoftware.OLVColumn olvColumnSaved;
        private BrightIdeasSoftware.OLVColumn olvColumnFound;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label status_lbl;
        private BrightIdeasSoftware.FastObjectListView listView_mailbox;
        private BrightIdeasSoftware.OLVColumn olvColumnMailbox;
        private BrightIdeasSoftware.OLVColumn olvColumnDestination;
        private BrightIdeasSoftware.OLVColumn olvColumnStatus;
    }
}
