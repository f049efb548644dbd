using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Base
{
	/// <summary>
	/// Dialog that edits a string dictionary as a two-column grid; Dictionary returns the edited
	/// rows.
	/// </summary>
	public class DictionaryEditorForm : Form
	{
		private DataGridView mGrid = new DataGridView();

		public DictionaryEditorForm(Dictionary<string, string> inDictionary)
		{
			Text = "Edit values";
			ClientSize = new Size(400, 300);
			StartPosition = FormStartPosition.CenterParent;
			mGrid.Dock = DockStyle.Fill;
			mGrid.Columns.Add("Key", "Name");
			mGrid.Columns.Add("Value", "Value");
			mGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			if (inDictionary != null)
				foreach (KeyValuePair<string, string> pair in inDictionary)
					mGrid.Rows.Add(pair.Key, pair.Value);

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;

			Controls.Add(mGrid);
			Controls.Add(buttons);
		}

		/// <summary>
		/// The edited rows; a row without a name is left out, and a repeated name keeps its last
		/// value.
		/// </summary>
		public PersistentPropertySet Dictionary
		{
			get
			{
				PersistentPropertySet result = new PersistentPropertySet();
				foreach (DataGridViewRow row in mGrid.Rows)
				{
					if (row.IsNewRow || row.Cells[0].Value == null || row.Cells[0].Value.ToString() == "")
						continue;
					result[row.Cells[0].Value.ToString()] = row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString();
				}
				return result;
			}
		}
	}
}
