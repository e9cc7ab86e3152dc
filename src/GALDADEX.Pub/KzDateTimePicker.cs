using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDADEX.Pub
{
    /// <summary>
    /// 扩展的日期时间输入窗口。
    /// </summary>
    public sealed class KzDateTimePicker : DateTimePicker
    {
        private IContainer components = null;

        public KzDateTimePicker()
        {
            InitializeComponent();
        }

        [Description("是否初始化为空值")]
        public bool InitialAsNull
        {
            get { return ibInitialAsNull; }
            set { ibInitialAsNull = value; }
        }
        private bool ibInitialAsNull = false;

        /// <summary>
        /// 初始化日期时间输入窗口。
        /// 对日期输入窗口填入合适的日期。
        /// </summary>
        public void Initial()
        {
            // Leading space is part of the custom format and shows in the box before the date.
            CustomFormat = " yyyy/MM/dd";
            // A null start is shown as the fixed placeholder date 1900-01-01, not as an empty box;
            // code reading Value must treat that date as blank.
            if (ibInitialAsNull) Value = System.DateTime.Parse("1900-01-01 00:00"); else Value = AppTools.appData.GetToday();
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            // Initial fills in the starting date only while no date has been set, so a date
            // assigned before the handle is created, or entered before it is re-created, is kept.
            if (ibValueSet) CustomFormat = " yyyy/MM/dd"; else Initial();
        }

        protected override void OnValueChanged(System.EventArgs eventargs)
        {
            ibValueSet = true;
            base.OnValueChanged(eventargs);
        }
        private bool ibValueSet = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Format = DateTimePickerFormat.Custom;
            this.Size = new Size(93, 21);
            this.ResumeLayout(false);
        }
    }
}
