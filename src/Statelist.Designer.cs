namespace MSO1800
{
    partial class Statelist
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
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(323, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 400);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // Statelist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 400);
            this.Controls.Add(this.vScrollBar1);
            this.Name = "Statelist";
            this.Text = "State list";
            this.Load += new System.EventHandler(this.Statelist_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Statelist_Paint);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Statelist_FormClosed);
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.VScrollBar vScrollBar1;
    }
}
