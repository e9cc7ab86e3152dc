/*
 * Builds a navigation window from a header control and a list of module controls. Each module goes
 * into the left strip, stacked by index. Its function panel goes into the central area and its
 * report into the bottom strip, both hidden, and the first module is marked active. The header
 * docks into the top panel, which takes the header's height. Resizing the central area re-centres
 * the function panels vertically. The is_ShowMould flag, read at Load, can hide the left strip,
 * and errors in construction and refresh are shown as messages instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using GALDADEX.Release;
using GALDADEX.Pub.Properties;

namespace GALDADEX.Pub
{
    public sealed class FrmDhjm : Form
    {
        private TextBox tbFC;
        private Panel panelModuleBackground;
        private Panel panelReport;
        private GALDADEXNavigateButton galdadexNavigateButton1;
        private Panel pMain;
        private Panel PLeft;
        private Panel pTop;
        private Czlslb galdadexNavigatorFuncHis1;

        /// <summary>
        /// 当前激活模块
        /// </summary>
        public GALDADEXNavigatorModule ActiveModule
        {
            get { return m_activeModule; }
            set { m_activeModule = value; }
        }

        /// <summary>
        /// 导航页眉
        /// </summary>
        public GALDADEXNavigatorHeader NavigatorHeader
        {
            get { return m_navigatorHeader; }
            set { m_navigatorHeader = value; }
        }

        //是否显示模块区
        public bool is_ShowMould = true;

        //导航模块
        private GALDADEXNavigatorModule m_activeModule;
        //导航页眉
        private GALDADEXNavigatorHeader m_navigatorHeader;

        //模块清单
        public List<GALDADEXNavigatorModule> NavigatorModuleList = new List<GALDADEXNavigatorModule>();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first so the panels that receive the modules and header
        /// exist. A failure part-way is caught and shown, leaving the form partly built.
        /// </summary>
        public FrmDhjm(GALDADEXNavigatorHeader vNavigatorHeader,List<GALDADEXNavigatorModule> vModuleList)
        {
            InitializeComponent();
            try
            {
                #region 构造导航控件
                NavigatorModuleList = vModuleList;
                //遍历模块区
                int iTop = 0;
                foreach (GALDADEXNavigatorModule module in vModuleList)
                {
                    PLeft.Controls.Add(module);//加入左侧模块区域
                    module.Left = 0;//位置
                    // Top is the index times the module's own height; with a height of 40 the
                    // first three modules land at 0, 40 and 80.
                    module.Top = module.Height * iTop;
                    if (module.NavigatorFunc != null)
                    {
                        pMain.Controls.Add(module.NavigatorFunc);//加入右侧功能区域
                        module.NavigatorFunc.Visible = false;//隐藏
                        module.NavigatorFunc.Left = 15;//位置
                        module.NavigatorFunc.SetButtonPosition();
                    }
                    if (module.NavigatorReport != null)
                    {
                        this.panelReport.Controls.Add(module.NavigatorReport);//加入底部报表区域
                        module.NavigatorReport.Visible = false;//隐藏
                    }
                    // Only the module at index 0 is activated and stored as ActiveModule; an empty
                    // list leaves ActiveModule null.
                    if (iTop == 0)//显示第一个
                    {
                        module.SetActive(true);
                        ActiveModule = module;
                    }
                    iTop++;
                }
                // Sends the background panel behind the module controls that were just added above
                // it in the same strip.
                panelModuleBackground.SendToBack();
                //页眉设置
                vNavigatorHeader.SetStatus();
                pTop.Controls.Add(vNavigatorHeader);
                vNavigatorHeader.Dock = DockStyle.Top;//停靠在上方
                // Matching pTop to the header height makes the docked panels below start right
                // under the header.
                pTop.Height=vNavigatorHeader.Height;

                NavigatorHeader = vNavigatorHeader;

                #endregion
                //刷新操作历史列表
                RetrieveFuncHistoryList();

            }
            catch (Exception e)
            {
                AppTools.ShowMessage("导航界面构造失败！" + e.Message);
            }
        
        }

        /// <summary>
        /// Places each function panel 10 pixels above vertical centre: with pMain 520 high and a
        /// panel 300 high, Top = (520 - 300) / 2 - 10 = 100. Other children, such as the history
        /// list and logo button, keep their anchors.
        /// </summary>
        private void pMain_SizeChanged(object sender, EventArgs e)
        {
            try {
                foreach (Control c in pMain.Controls) {
                    if (c is GALDADEXNavigatorFunc) {
                        c.Top = (pMain.Height - c.Height) / 2 - 10;
                    }
                }
            }
            catch (Exception ex) {
                AppTools.ShowMessage("功能导航区控件自适大小失败！" + ex.Message);
            }
        }
        /// <summary>
        /// 刷新操作历史列表
        /// </summary>
        public void RetrieveFuncHistoryList()
        {
            try
            {
                this.galdadexNavigatorFuncHis1.RetrieveData();
            }
            catch (Exception e)
            {
                AppTools.ShowMessage("刷新操作历史列表失败！" + e.Message);
            }
        }
        /// <summary>
        /// 设置刷新操作历史列表是否显示
        /// </summary>
        /// <param name="vb_show"></param>
        public void SetFuncHistoryListShow(bool vb_show)
        {
            try
            {
                this.galdadexNavigatorFuncHis1.Visible = vb_show;
            }
            catch (Exception e)
            {
                AppTools.ShowMessage("设置是否显示操作列表失败！" + e.Message);
            }
        }
        #region 模块区设置
        /// <summary>
        /// Runs at Load, so is_ShowMould only takes effect if it is set after construction and
        /// before the form is shown.
        /// </summary>
        private void FrmDhjm_Load(object sender, EventArgs e)
        {
            if (!is_ShowMould)
            {
                panelModuleBackground.Visible = false;
                PLeft.Visible = false;
            }
        }
        #endregion
        /// <summary>
        /// 设置导航界面样式
        /// </summary>
        public void SetStatus() {
            // Re-applies styling to every listed module, then to the header. This relies on the
            // constructor having set NavigatorHeader.
            foreach (GALDADEXNavigatorModule module in NavigatorModuleList) module.SetStatus();
            NavigatorHeader.SetStatus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking follows reverse add order, so pTop takes the top first, then PLeft the left,
        /// panelReport the bottom, and pMain fills what remains. The history list starts hidden
        /// until SetFuncHistoryListShow(true).
        /// </summary>
        private void InitializeComponent()
        {
            this.pMain = new Panel();
            this.galdadexNavigatorFuncHis1 = new Czlslb();
            this.galdadexNavigateButton1 = new GALDADEXNavigateButton();
            this.tbFC = new TextBox();
            this.PLeft = new Panel();
            this.panelModuleBackground = new Panel();
            this.pTop = new Panel();
            this.panelReport = new Panel();
            this.pMain.SuspendLayout();
            this.PLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // pMain
            // 
            this.pMain.BackColor = Color.White;
            this.pMain.Controls.Add(this.galdadexNavigatorFuncHis1);
            this.pMain.Controls.Add(this.galdadexNavigateButton1);
            this.pMain.Dock = DockStyle.Fill;
            this.pMain.Location = new Point(151, 121);
            this.pMain.Name = "pMain";
            this.pMain.Size = new Size(865, 520);
            this.pMain.TabIndex = 5;
            this.pMain.Tag = "功能区";
            this.pMain.SizeChanged += new EventHandler(this.pMain_SizeChanged);
            // 
            // galdadexNavigatorFuncHis1
            // 
            this.galdadexNavigatorFuncHis1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.galdadexNavigatorFuncHis1.AutoSize = true;
            this.galdadexNavigatorFuncHis1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.galdadexNavigatorFuncHis1.BackColor = Color.Transparent;
            this.galdadexNavigatorFuncHis1.FlowDirection = FlowDirection.TopDown;
            this.galdadexNavigatorFuncHis1.Location = new Point(856, 6);
            this.galdadexNavigatorFuncHis1.Margin = new Padding(3, 3, 10, 3);
            this.galdadexNavigatorFuncHis1.Name = "galdadexNavigatorFuncHis1";
            this.galdadexNavigatorFuncHis1.Padding = new Padding(3);
            this.galdadexNavigatorFuncHis1.Size = new Size(6, 6);
            this.galdadexNavigatorFuncHis1.TabIndex = 1;
            this.galdadexNavigatorFuncHis1.Visible = false;
            // 
            // galdadexNavigateButton1
            // 
            this.galdadexNavigateButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.galdadexNavigateButton1.BackColor = Color.White;
            this.galdadexNavigateButton1.BackgroundImage = Resources.NES标识_暗色_;
            this.galdadexNavigateButton1.BackgroundImageLayout = ImageLayout.None;
            this.galdadexNavigateButton1.ButtonEnabled = true;
            this.galdadexNavigateButton1.FlatAppearance.BorderSize = 0;
            this.galdadexNavigateButton1.FlatAppearance.MouseDownBackColor = Color.White;
            this.galdadexNavigateButton1.FlatAppearance.MouseOverBackColor = Color.White;
            this.galdadexNavigateButton1.FlatStyle = FlatStyle.Flat;
            this.galdadexNavigateButton1.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.galdadexNavigateButton1.ForeColor = Color.Black;
            this.galdadexNavigateButton1.ImageAlign = ContentAlignment.TopCenter;
            this.galdadexNavigateButton1.ImageDefault = Resources.NES标识_暗色_;
            this.galdadexNavigateButton1.ImageDisable = null;
            this.galdadexNavigateButton1.ImageMouseDown = Resources.NES标识_彩色_;
            this.galdadexNavigateButton1.ImageMouseEnter = Resources.NES标识_彩色_;
            this.galdadexNavigateButton1.Location = new Point(634, 308);
            this.galdadexNavigateButton1.Name = "galdadexNavigateButton1";
            this.galdadexNavigateButton1.Size = new Size(231, 212);
            this.galdadexNavigateButton1.TabIndex = 0;
            this.galdadexNavigateButton1.TabStop = false;
            this.galdadexNavigateButton1.TextAlign = ContentAlignment.BottomCenter;
            this.galdadexNavigateButton1.TextImageRelation = TextImageRelation.ImageAboveText;
            this.galdadexNavigateButton1.ToolTips = "";
            this.galdadexNavigateButton1.useBackgroundImage = false;
            this.galdadexNavigateButton1.UseVisualStyleBackColor = true;
            // 
            // tbFC
            // 
            this.tbFC.Location = new Point(612, 279);
            this.tbFC.Name = "tbFC";
            this.tbFC.Size = new Size(100, 21);
            this.tbFC.TabIndex = 4;
            // 
            // PLeft
            // 
            this.PLeft.BackgroundImageLayout = ImageLayout.None;
            this.PLeft.Controls.Add(this.panelModuleBackground);
            this.PLeft.Dock = DockStyle.Left;
            this.PLeft.Location = new Point(0, 121);
            this.PLeft.Name = "PLeft";
            this.PLeft.Size = new Size(151, 620);
            this.PLeft.TabIndex = 3;
            // 
            // panelModuleBackground
            // 
            this.panelModuleBackground.BackgroundImage = Resources.模块背景;
            this.panelModuleBackground.BackgroundImageLayout = ImageLayout.None;
            this.panelModuleBackground.Dock = DockStyle.Bottom;
            this.panelModuleBackground.Location = new Point(0, -380);
            this.panelModuleBackground.Name = "panelModuleBackground";
            this.panelModuleBackground.Size = new Size(151, 1000);
            this.panelModuleBackground.TabIndex = 0;
            this.panelModuleBackground.Tag = "模块区";
            // 
            // pTop
            // 
            this.pTop.BackgroundImageLayout = ImageLayout.None;
            this.pTop.Dock = DockStyle.Top;
            this.pTop.Location = new Point(0, 0);
            this.pTop.Name = "pTop";
            this.pTop.Size = new Size(1016, 121);
            this.pTop.TabIndex = 7;
            this.pTop.Tag = "页眉";
            // 
            // panelReport
            // 
            this.panelReport.BackgroundImage = Resources.报表区背景2;
            this.panelReport.BackgroundImageLayout = ImageLayout.None;
            this.panelReport.Dock = DockStyle.Bottom;
            this.panelReport.Location = new Point(151, 641);
            this.panelReport.Name = "panelReport";
            this.panelReport.Size = new Size(865, 100);
            this.panelReport.TabIndex = 8;
            this.panelReport.Tag = "报表区";
            // 
            // FrmDhjm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1016, 741);
            this.Controls.Add(this.pMain);
            this.Controls.Add(this.panelReport);
            this.Controls.Add(this.tbFC);
            this.Controls.Add(this.PLeft);
            this.Controls.Add(this.pTop);
            this.Name = "FrmDhjm";
            this.Text = "导航";
            this.Load += new EventHandler(this.FrmDhjm_Load);
            this.pMain.ResumeLayout(false);
            this.pMain.PerformLayout();
            this.PLeft.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
