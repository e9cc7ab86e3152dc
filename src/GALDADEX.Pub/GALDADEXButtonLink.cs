using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 链接样式的按钮（操作历史列表中的链接）：鼠标移入时显示为凸显颜色
    /// </summary>
    public class GALDADEXButtonLink : Button
    {
        public GALDADEXButtonLink()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.TextAlign = ContentAlignment.MiddleLeft;
            this.Cursor = Cursors.Hand;
            this.TabStop = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.ForeColor = AppTools.ActiveColor;
        }
    }
}
