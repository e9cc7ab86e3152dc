using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 系统菜单项
    /// </summary>
    public class GALDADEXToolStripMenuItem : ToolStripMenuItem
    {
        public GALDADEXToolStripMenuItem(string vsText)
            : base(vsText)
        {
        }
    }
}
