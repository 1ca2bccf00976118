namespace Labdaq7
{
    partial class GPanelCtrl2
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、それ以外の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SetConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveDigitalConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadDigitalConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenNewWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 3);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(44, 21);
            this.button1.TabIndex = 0;
            this.button1.Text = "設定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.DodgerBlue;
            this.pictureBox1.Location = new System.Drawing.Point(6, 27);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(646, 262);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetConfigToolStripMenuItem,
            this.SaveDigitalConfigToolStripMenuItem,
            this.LoadDigitalConfigToolStripMenuItem,
            this.OpenNewWindowToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(185, 92);
            // 
            // SetConfigToolStripMenuItem
            // 
            this.SetConfigToolStripMenuItem.Name = "SetConfigToolStripMenuItem";
            this.SetConfigToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.SetConfigToolStripMenuItem.Text = "デジタル表示設定";
            this.SetConfigToolStripMenuItem.Click += new System.EventHandler(this.SetConfigToolStripMenuItem_Click);
            // 
            // SaveDigitalConfigToolStripMenuItem
            // 
            this.SaveDigitalConfigToolStripMenuItem.Name = "SaveDigitalConfigToolStripMenuItem";
            this.SaveDigitalConfigToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.SaveDigitalConfigToolStripMenuItem.Text = "デジタル表示設定保存";
            this.SaveDigitalConfigToolStripMenuItem.Click += new System.EventHandler(this.SaveDigitalConfigToolStripMenuItem_Click);
            // 
            // LoadDigitalConfigToolStripMenuItem
            // 
            this.LoadDigitalConfigToolStripMenuItem.Name = "LoadDigitalConfigToolStripMenuItem";
            this.LoadDigitalConfigToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.LoadDigitalConfigToolStripMenuItem.Text = "デジタル表示設定読込";
            this.LoadDigitalConfigToolStripMenuItem.Click += new System.EventHandler(this.LoadDigitalConfigToolStripMenuItem_Click);
            // 
            // OpenNewWindowToolStripMenuItem
            // 
            this.OpenNewWindowToolStripMenuItem.Name = "OpenNewWindowToolStripMenuItem";
            this.OpenNewWindowToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.OpenNewWindowToolStripMenuItem.Text = "別ウインドウにする";
            this.OpenNewWindowToolStripMenuItem.Click += new System.EventHandler(this.OpenNewWindowToolStripMenuItem_Click);
            // 
            // GPanelCtrl2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "GPanelCtrl2";
            this.Size = new System.Drawing.Size(659, 296);
            this.Load += new System.EventHandler(this.GPanelCtrl2_Load);
            this.Resize += new System.EventHandler(this.GPanelCtrl2_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SetConfigToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OpenNewWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LoadDigitalConfigToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveDigitalConfigToolStripMenuItem;
    }
}
