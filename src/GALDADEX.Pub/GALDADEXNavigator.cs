using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDADEX.Pub;

namespace GALDADEX.Release
{
    /// <summary>
    /// 导航按钮：鼠标移入、按下时换图并播放音效，不可用时显示禁用图片与禁用颜色并不响应点击
    /// </summary>
    public class GALDADEXNavigateButton : Button
    {
        private ToolTip iToolTip = new ToolTip();
        private bool ibButtonEnabled = true;
        private Image iImageDefault;
        private Image iImageDisable;
        private Image iImageMouseDown;
        private Image iImageMouseEnter;
        private string isToolTips = "";
        private bool ibUseBackgroundImage = false;
        //可用时的文字颜色
        private Color iTextColor = Color.Black;
        private bool ibSetStatus = false;

        public GALDADEXNavigateButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
        }

        [Description("按钮是否可用")]
        public bool ButtonEnabled
        {
            get { return ibButtonEnabled; }
            set { ibButtonEnabled = value; SetStatus(); }
        }

        [Description("缺省图片")]
        public Image ImageDefault
        {
            get { return iImageDefault; }
            set { iImageDefault = value; SetStatus(); }
        }

        [Description("禁用图片")]
        public Image ImageDisable
        {
            get { return iImageDisable; }
            set { iImageDisable = value; SetStatus(); }
        }

        [Description("鼠标按下图片")]
        public Image ImageMouseDown
        {
            get { return iImageMouseDown; }
            set { iImageMouseDown = value; }
        }

        [Description("鼠标移入图片")]
        public Image ImageMouseEnter
        {
            get { return iImageMouseEnter; }
            set { iImageMouseEnter = value; }
        }

        [Description("提示信息")]
        public string ToolTips
        {
            get { return isToolTips; }
            set { isToolTips = value; iToolTip.SetToolTip(this, value); }
        }

        [Description("图片显示为背景图片")]
        public bool useBackgroundImage
        {
            get { return ibUseBackgroundImage; }
            set { ibUseBackgroundImage = value; SetStatus(); }
        }

        /// <summary>
        /// 设置按钮样式：可用时缺省图片与文字颜色，不可用时禁用图片与禁用颜色
        /// </summary>
        public virtual void SetStatus()
        {
            ibSetStatus = true;
            if (ButtonEnabled)
            {
                SetImage(ImageDefault);
                ForeColor = GetTextColor();
            }
            else
            {
                SetImage(ImageDisable == null ? ImageDefault : ImageDisable);
                ForeColor = AppTools.DisableColor;
            }
            ibSetStatus = false;
        }

        /// <summary>
        /// 可用时的文字颜色
        /// </summary>
        protected virtual Color GetTextColor()
        {
            return iTextColor;
        }

        private void SetImage(Image vImage)
        {
            if (useBackgroundImage)
            {
                BackgroundImage = vImage;
                Image = null;
            }
            else Image = vImage;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            if (!ibSetStatus) iTextColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (!ButtonEnabled) return;
            SetImage(ImageMouseEnter == null ? ImageDefault : ImageMouseEnter);
            AppTools.PlaySound("鼠标移入");
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!ButtonEnabled) return;
            SetImage(ImageDefault);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (!ButtonEnabled || mevent.Button != MouseButtons.Left) return;
            SetImage(ImageMouseDown == null ? ImageDefault : ImageMouseDown);
            AppTools.PlaySound("鼠标按下");
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (!ButtonEnabled) return;
            SetImage(ImageMouseEnter == null ? ImageDefault : ImageMouseEnter);
        }

        /// <summary>
        /// 不可用时不响应点击
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!ButtonEnabled) return;
            base.OnClick(e);
        }
    }

    /// <summary>
    /// 导航模块：左侧模块区的按钮，点击后成为导航界面的当前模块，显示自己的功能区与报表区
    /// </summary>
    public class GALDADEXNavigatorModule : GALDADEXNavigateButton
    {
        private bool ibActive = false;

        /// <summary>
        /// 功能区
        /// </summary>
        public GALDADEXNavigatorFunc NavigatorFunc;

        /// <summary>
        /// 报表区
        /// </summary>
        public Control NavigatorReport;

        /// <summary>
        /// 设置为（非）激活模块：显示或隐藏功能区与报表区
        /// </summary>
        public void SetActive(bool vbActive)
        {
            ibActive = vbActive;
            if (NavigatorFunc != null) NavigatorFunc.Visible = vbActive;
            if (NavigatorReport != null) NavigatorReport.Visible = vbActive;
            SetStatus();
        }

        public override void SetStatus()
        {
            base.SetStatus();
            if (NavigatorFunc != null) NavigatorFunc.SetStatus();
        }

        protected override Color GetTextColor()
        {
            if (ibActive) return AppTools.ActiveColor;
            return base.GetTextColor();
        }

        protected override void OnClick(EventArgs e)
        {
            if (!ButtonEnabled) return;
            FrmDhjm lNav = AppTools.FrmNav;
            if (lNav != null && lNav.ActiveModule != this)
            {
                if (lNav.ActiveModule != null) lNav.ActiveModule.SetActive(false);
                SetActive(true);
                lNav.ActiveModule = this;
            }
            base.OnClick(e);
        }
    }

    /// <summary>
    /// 导航功能区：放置功能按钮
    /// </summary>
    public class GALDADEXNavigatorFunc : Panel
    {
        /// <summary>
        /// 按钮间距
        /// </summary>
        public int ButtonSpace = 20;

        /// <summary>
        /// 按钮从左到右排列，超出宽度换行，高度随按钮
        /// </summary>
        public void SetButtonPosition()
        {
            int liLeft = 0, liTop = 0, liRowHeight = 0;
            foreach (Control c in Controls)
            {
                if (!(c is GALDADEXNavigateButton)) continue;
                if (liLeft > 0 && liLeft + c.Width > Width)
                {
                    liLeft = 0;
                    liTop = liTop + liRowHeight + ButtonSpace;
                    liRowHeight = 0;
                }
                c.Left = liLeft;
                c.Top = liTop;
                liLeft = liLeft + c.Width + ButtonSpace;
                liRowHeight = Math.Max(liRowHeight, c.Height);
            }
            Height = liTop + liRowHeight;
        }

        /// <summary>
        /// 设置功能按钮样式
        /// </summary>
        public void SetStatus()
        {
            foreach (Control c in Controls)
                if (c is GALDADEXNavigateButton) (c as GALDADEXNavigateButton).SetStatus();
        }
    }

    /// <summary>
    /// 导航页眉
    /// </summary>
    public class GALDADEXNavigatorHeader : Panel
    {
        public GALDADEXNavigatorHeader()
        {
            this.Height = 80;
        }

        /// <summary>
        /// 设置页眉中按钮的样式
        /// </summary>
        public void SetStatus()
        {
            foreach (Control c in Controls)
                if (c is GALDADEXNavigateButton) (c as GALDADEXNavigateButton).SetStatus();
        }
    }
}
