namespace Labdaq7
{
    partial class GraphCtrl
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true、破棄しない場合は false。</param>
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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setGraphBaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setLeftAxisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setChannelDrawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.LeftRangeUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LeftRangeDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setGraphBaseToolStripMenuItem,
            this.setLeftAxisToolStripMenuItem,
            this.setChannelDrawToolStripMenuItem,
            this.toolStripMenuItem1,
            this.LeftRangeUpToolStripMenuItem,
            this.LeftRangeDownToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(209, 120);
            // 
            // setGraphBaseToolStripMenuItem
            // 
            this.setGraphBaseToolStripMenuItem.Name = "setGraphBaseToolStripMenuItem";
            this.setGraphBaseToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.setGraphBaseToolStripMenuItem.Text = "グラフ基本設定";
            this.setGraphBaseToolStripMenuItem.Click += new System.EventHandler(this.setGraphBaseToolStripMenuItem_Click);
            // 
            // setLeftAxisToolStripMenuItem
            // 
            this.setLeftAxisToolStripMenuItem.Name = "setLeftAxisToolStripMenuItem";
            this.setLeftAxisToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.setLeftAxisToolStripMenuItem.Text = "グラフ軸設定";
            this.setLeftAxisToolStripMenuItem.Click += new System.EventHandler(this.setLeftAxisToolStripMenuItem_Click);
            // 
            // setChannelDrawToolStripMenuItem
            // 
            this.setChannelDrawToolStripMenuItem.Name = "setChannelDrawToolStripMenuItem";
            this.setChannelDrawToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.setChannelDrawToolStripMenuItem.Text = "信号チャンネル表示設定";
            this.setChannelDrawToolStripMenuItem.Click += new System.EventHandler(this.setChannelDrawToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(205, 6);
            // 
            // LeftRangeUpToolStripMenuItem
            // 
            this.LeftRangeUpToolStripMenuItem.Name = "LeftRangeUpToolStripMenuItem";
            this.LeftRangeUpToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.LeftRangeUpToolStripMenuItem.Text = "ZoomIn(+)";
            this.LeftRangeUpToolStripMenuItem.Click += new System.EventHandler(this.LeftRangeUpToolStripMenuItem_Click);
            // 
            // LeftRangeDownToolStripMenuItem
            // 
            this.LeftRangeDownToolStripMenuItem.Name = "LeftRangeDownToolStripMenuItem";
            this.LeftRangeDownToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.LeftRangeDownToolStripMenuItem.Text = "ZoomOut(-)";
            this.LeftRangeDownToolStripMenuItem.Click += new System.EventHandler(this.LeftRangeDownToolStripMenuItem_Click);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(178, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 193);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // GraphCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.Name = "GraphCtrl";
            this.Size = new System.Drawing.Size(195, 193);
            this.Load += new System.EventHandler(this.GraphCtrl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GraphCtrl_Paint);
            this.Enter += new System.EventHandler(this.GraphCtrl_Enter);
            this.Leave += new System.EventHandler(this.GraphCtrl_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GraphCtrl_MouseDown);
            this.Resize += new System.EventHandler(this.GraphCtrl_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
