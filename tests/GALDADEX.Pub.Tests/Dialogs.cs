using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALDADEX.Pub.Tests
{
    /// <summary>
    /// Answers the modal windows a test opens: a message box gets Yes (its text is kept),
    /// any other dialog goes to the handler.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public List<string> Messages = new List<string>();
        private Timer iTimer = new Timer();
        private Action<Form> iHandler;
        private List<Form> iSeen = new List<Form>();

        public Dialogs(Action<Form> vHandler = null)
        {
            iHandler = vHandler;
            iTimer.Interval = 100;
            iTimer.Tick += delegate
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (!f.Modal || !f.Visible || iSeen.Contains(f)) continue;
                    iSeen.Add(f);
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null) { iHandler(f); continue; }
                    Messages.Add((string)text.GetValue(f));
                    f.DialogResult = DialogResult.Yes;
                }
            };
            iTimer.Start();
        }

        public void Dispose() { iTimer.Dispose(); }
    }

    static class FormsExtension
    {
        public static T Find<T>(this Control vParent, string vsText = null) where T : Control
        {
            foreach (Control c in vParent.Controls)
            {
                if (c is T && (vsText == null || c.Text == vsText)) return (T)c;
                T found = Find<T>(c, vsText);
                if (found != null) return found;
            }
            return null;
        }
    }
}
