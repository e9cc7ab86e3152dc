using System.Drawing;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 软件的主界面：MDI 容器，菜单条为 MainMenuStrip
    /// </summary>
    public class FrmParentFrame : Form
    {
        private MenuStrip menuStrip1;
        private System.ComponentModel.IContainer components = null;

        public FrmParentFrame()
        {
            InitializeComponent();
        }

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
            this.menuStrip1 = new MenuStrip();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1024, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // FrmParentFrame
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmParentFrame";
            this.Text = "主界面";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
