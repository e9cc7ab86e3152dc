/*
 * Lists history entries as a vertical, self-sizing column of clickable links. RetrieveData asks
 * AppTools.appData for the names and builds one link per non-empty name. Clicking a link passes
 * its stored name to AppTools.FunctionEntry. Errors while loading or invoking are shown through
 * AppTools.ShowMessage.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GALDADEX.Pub {
	public class Czlslb : FlowLayoutPanel {
		#region Designer generated code
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();

			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = Color.Transparent;
			this.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(120, 0);

			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;
		#endregion

		public Czlslb() {
			this.InitializeComponent();
		}

		public void RetrieveData() {
			try {
				string[] lsFuncNames = AppTools.appData.GetFuncHistoryList();
				string lsFuncName = string.Empty;

				// Disposes and clears old links before rebuilding, so repeated calls don't duplicate
				// entries; a failed load leaves the panel empty.
				for (int i = this.Controls.Count - 1; i >= 0; i--) this.Controls[i].Dispose();
				this.Controls.Clear();
				for (int i = 0; i < lsFuncNames.Length; i++) {
					lsFuncName = lsFuncNames[i];
					if (string.IsNullOrEmpty(lsFuncName)) continue;

					GALDADEXButtonLink btLink = new GALDADEXButtonLink();
					btLink.BackColor = Color.Transparent;
					// The name is padded with 32 minus twice its length in spaces, never fewer
					// than zero: a 5-character name gets 22 spaces, and names of 16 or more
					// characters get none.
					btLink.Text = ">> " + lsFuncName + "".PadRight(Math.Max(0, 32 - lsFuncName.Length * 2), ' ');
					// Tag keeps the bare name, without the prefix and padding, because the click
					// handler passes Tag on as the function name.
					btLink.Tag = lsFuncName;
					btLink.ForeColor = Color.Blue;
					btLink.Click += new EventHandler(this.GALDADEXBtLink_Click);
					btLink.MouseLeave += new EventHandler(this.GALDADEXBtLink_MouseLeave);
					btLink.Left = 0;
					btLink.AutoSize = true;
					btLink.Padding = new Padding(6);
					this.Controls.Add(btLink);
				}
			}
			catch (Exception ex) {
				AppTools.ShowMessage("提取操作列表失败！" + ex.Message);
			}
		}

		private void GALDADEXBtLink_MouseLeave(object sender, EventArgs e) {
			((GALDADEXButtonLink)sender).ForeColor = Color.Blue;
		}

		private void GALDADEXBtLink_Click(object sender, EventArgs e) {
			try {
				GALDADEXButtonLink btLink = sender as GALDADEXButtonLink;
				// Every link built by RetrieveData sets Tag, so this return only covers links
				// whose Tag is null.
				if (btLink.Tag == null) return;
				AppTools.FunctionEntry(btLink.Tag.ToString());
			}
			catch (Exception ex) {
				AppTools.ShowMessage(ex.Message);
			}
		}
	}
}
