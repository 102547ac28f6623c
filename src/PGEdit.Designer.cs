namespace MSO1800
{
    partial class PGEdit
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
            this.pbPattern = new System.Windows.Forms.PictureBox();
            this.vsbPattern = new System.Windows.Forms.VScrollBar();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.lbStart = new System.Windows.Forms.Label();
            this.nudStart = new System.Windows.Forms.NumericUpDown();
            this.lbEnd = new System.Windows.Forms.Label();
            this.nudEnd = new System.Windows.Forms.NumericUpDown();
            this.lbRate = new System.Windows.Forms.Label();
            this.cbRate = new System.Windows.Forms.ComboBox();
            this.lbStartMode = new System.Windows.Forms.Label();
            this.cbStartMode = new System.Windows.Forms.ComboBox();
            this.cbLoop = new System.Windows.Forms.CheckBox();
            this.lbLoopCnt = new System.Windows.Forms.Label();
            this.nudLoopCnt = new System.Windows.Forms.NumericUpDown();
            this.lbOutputEnable = new System.Windows.Forms.Label();
            this.clbOutputEnable = new System.Windows.Forms.CheckedListBox();
            this.lbSelection = new System.Windows.Forms.Label();
            this.btnSet = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnInvert = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbPattern)).BeginInit();
            this.pnlSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLoopCnt)).BeginInit();
            this.SuspendLayout();
            // 
            // pbPattern
            // 
            this.pbPattern.BackColor = System.Drawing.Color.White;
            this.pbPattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbPattern.Location = new System.Drawing.Point(0, 0);
            this.pbPattern.Name = "pbPattern";
            this.pbPattern.Size = new System.Drawing.Size(240, 490);
            this.pbPattern.TabIndex = 0;
            this.pbPattern.TabStop = false;
            this.pbPattern.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPattern_Paint);
            this.pbPattern.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbPattern_MouseDoubleClick);
            this.pbPattern.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbPattern_MouseDown);
            this.pbPattern.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbPattern_MouseMove);
            // 
            // vsbPattern
            // 
            this.vsbPattern.Dock = System.Windows.Forms.DockStyle.Right;
            this.vsbPattern.LargeChange = 16;
            this.vsbPattern.Location = new System.Drawing.Point(240, 0);
            this.vsbPattern.Maximum = 1023;
            this.vsbPattern.Name = "vsbPattern";
            this.vsbPattern.Size = new System.Drawing.Size(17, 490);
            this.vsbPattern.TabIndex = 2;
            this.vsbPattern.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vsbPattern_Scroll);
            // 
            // pnlSettings
            // 
            this.pnlSettings.Controls.Add(this.lbStart);
            this.pnlSettings.Controls.Add(this.nudStart);
            this.pnlSettings.Controls.Add(this.lbEnd);
            this.pnlSettings.Controls.Add(this.nudEnd);
            this.pnlSettings.Controls.Add(this.lbRate);
            this.pnlSettings.Controls.Add(this.cbRate);
            this.pnlSettings.Controls.Add(this.lbStartMode);
            this.pnlSettings.Controls.Add(this.cbStartMode);
            this.pnlSettings.Controls.Add(this.cbLoop);
            this.pnlSettings.Controls.Add(this.lbLoopCnt);
            this.pnlSettings.Controls.Add(this.nudLoopCnt);
            this.pnlSettings.Controls.Add(this.lbOutputEnable);
            this.pnlSettings.Controls.Add(this.clbOutputEnable);
            this.pnlSettings.Controls.Add(this.lbSelection);
            this.pnlSettings.Controls.Add(this.btnSet);
            this.pnlSettings.Controls.Add(this.btnClear);
            this.pnlSettings.Controls.Add(this.btnInvert);
            this.pnlSettings.Controls.Add(this.btnAccept);
            this.pnlSettings.Controls.Add(this.btnCancel);
            this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSettings.Location = new System.Drawing.Point(257, 0);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(170, 490);
            this.pnlSettings.TabIndex = 1;
            // 
            // lbStart
            // 
            this.lbStart.AutoSize = true;
            this.lbStart.Location = new System.Drawing.Point(8, 8);
            this.lbStart.Name = "lbStart";
            this.lbStart.TabIndex = 0;
            this.lbStart.Text = "Start address";
            // 
            // nudStart
            // 
            this.nudStart.Location = new System.Drawing.Point(8, 24);
            this.nudStart.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.nudStart.Name = "nudStart";
            this.nudStart.Size = new System.Drawing.Size(80, 20);
            this.nudStart.TabIndex = 1;
            // 
            // lbEnd
            // 
            this.lbEnd.AutoSize = true;
            this.lbEnd.Location = new System.Drawing.Point(8, 50);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.TabIndex = 2;
            this.lbEnd.Text = "End address";
            // 
            // nudEnd
            // 
            this.nudEnd.Location = new System.Drawing.Point(8, 66);
            this.nudEnd.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.nudEnd.Name = "nudEnd";
            this.nudEnd.Size = new System.Drawing.Size(80, 20);
            this.nudEnd.TabIndex = 3;
            // 
            // lbRate
            // 
            this.lbRate.AutoSize = true;
            this.lbRate.Location = new System.Drawing.Point(8, 92);
            this.lbRate.Name = "lbRate";
            this.lbRate.TabIndex = 4;
            this.lbRate.Text = "Rate (ns)";
            // 
            // cbRate
            // 
            this.cbRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRate.Location = new System.Drawing.Point(8, 108);
            this.cbRate.Name = "cbRate";
            this.cbRate.Size = new System.Drawing.Size(150, 21);
            this.cbRate.TabIndex = 5;
            // 
            // lbStartMode
            // 
            this.lbStartMode.AutoSize = true;
            this.lbStartMode.Location = new System.Drawing.Point(8, 134);
            this.lbStartMode.Name = "lbStartMode";
            this.lbStartMode.TabIndex = 6;
            this.lbStartMode.Text = "Start mode";
            // 
            // cbStartMode
            // 
            this.cbStartMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStartMode.Items.AddRange(new object[] {
            "Off",
            "Sync with MSO",
            "DSO trigger",
            "Manual (PG GO button)"});
            this.cbStartMode.Location = new System.Drawing.Point(8, 150);
            this.cbStartMode.Name = "cbStartMode";
            this.cbStartMode.Size = new System.Drawing.Size(150, 21);
            this.cbStartMode.TabIndex = 7;
            // 
            // cbLoop
            // 
            this.cbLoop.AutoSize = true;
            this.cbLoop.Location = new System.Drawing.Point(8, 178);
            this.cbLoop.Name = "cbLoop";
            this.cbLoop.TabIndex = 8;
            this.cbLoop.Text = "Loop";
            this.cbLoop.UseVisualStyleBackColor = true;
            // 
            // lbLoopCnt
            // 
            this.lbLoopCnt.AutoSize = true;
            this.lbLoopCnt.Location = new System.Drawing.Point(8, 204);
            this.lbLoopCnt.Name = "lbLoopCnt";
            this.lbLoopCnt.TabIndex = 9;
            this.lbLoopCnt.Text = "Loop count";
            // 
            // nudLoopCnt
            // 
            this.nudLoopCnt.Location = new System.Drawing.Point(8, 220);
            this.nudLoopCnt.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudLoopCnt.Name = "nudLoopCnt";
            this.nudLoopCnt.Size = new System.Drawing.Size(80, 20);
            this.nudLoopCnt.TabIndex = 10;
            // 
            // lbOutputEnable
            // 
            this.lbOutputEnable.AutoSize = true;
            this.lbOutputEnable.Location = new System.Drawing.Point(8, 246);
            this.lbOutputEnable.Name = "lbOutputEnable";
            this.lbOutputEnable.TabIndex = 11;
            this.lbOutputEnable.Text = "Output enable";
            // 
            // clbOutputEnable
            // 
            this.clbOutputEnable.CheckOnClick = true;
            this.clbOutputEnable.Items.AddRange(new object[] {
            "Bit 0",
            "Bit 1",
            "Bit 2",
            "Bit 3",
            "Bit 4",
            "Bit 5",
            "Bit 6",
            "Bit 7"});
            this.clbOutputEnable.Location = new System.Drawing.Point(8, 262);
            this.clbOutputEnable.Name = "clbOutputEnable";
            this.clbOutputEnable.Size = new System.Drawing.Size(150, 124);
            this.clbOutputEnable.TabIndex = 12;
            // 
            // lbSelection
            // 
            this.lbSelection.AutoSize = true;
            this.lbSelection.Location = new System.Drawing.Point(8, 394);
            this.lbSelection.Name = "lbSelection";
            this.lbSelection.TabIndex = 13;
            this.lbSelection.Text = "Selected bits";
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(8, 410);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(48, 23);
            this.btnSet.TabIndex = 14;
            this.btnSet.Text = "Set";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(58, 410);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(48, 23);
            this.btnClear.TabIndex = 15;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnInvert
            // 
            this.btnInvert.Location = new System.Drawing.Point(108, 410);
            this.btnInvert.Name = "btnInvert";
            this.btnInvert.Size = new System.Drawing.Size(50, 23);
            this.btnInvert.TabIndex = 16;
            this.btnInvert.Text = "Invert";
            this.btnInvert.UseVisualStyleBackColor = true;
            this.btnInvert.Click += new System.EventHandler(this.btnInvert_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.Location = new System.Drawing.Point(8, 454);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 17;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(88, 454);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PGEdit
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(427, 490);
            this.Controls.Add(this.pbPattern);
            this.Controls.Add(this.vsbPattern);
            this.Controls.Add(this.pnlSettings);
            this.MinimizeBox = false;
            this.Name = "PGEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pattern generator";
            this.Load += new System.EventHandler(this.PGEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbPattern)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLoopCnt)).EndInit();
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox pbPattern;
        private System.Windows.Forms.VScrollBar vsbPattern;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.Label lbStart;
        private System.Windows.Forms.NumericUpDown nudStart;
        private System.Windows.Forms.Label lbEnd;
        private System.Windows.Forms.NumericUpDown nudEnd;
        private System.Windows.Forms.Label lbRate;
        private System.Windows.Forms.ComboBox cbRate;
        private System.Windows.Forms.Label lbStartMode;
        private System.Windows.Forms.ComboBox cbStartMode;
        private System.Windows.Forms.CheckBox cbLoop;
        private System.Windows.Forms.Label lbLoopCnt;
        private System.Windows.Forms.NumericUpDown nudLoopCnt;
        private System.Windows.Forms.Label lbOutputEnable;
        private System.Windows.Forms.CheckedListBox clbOutputEnable;
        private System.Windows.Forms.Label lbSelection;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnInvert;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
    }
}
