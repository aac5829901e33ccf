/*
 * A text-box-based grid column that edits an integer option index through a drop-down list. The
 * list is filled from the constructor's strings, kept in the given order, and the cell stores the
 * selected index rather than the text.
 */
namespace Xceed.Chart.Standard
{
	using System.Collections;
	using System.Windows.Forms;

	public sealed class DataGridComboBoxColumnStyle : DataGridTextControlColumnStyleBase
	{
		#region Constructor

		public DataGridComboBoxColumnStyle(ArrayList arrOptions) : base()
		{
			m_Control = new ComboBox();
			m_Control.Visible = false;
			// Every element must be a string, because the foreach cast throws otherwise.
			foreach (string str in arrOptions)
			{
				((ComboBox)m_Control).Items.Add(str);
			}
			((ComboBox)m_Control).SelectedIndexChanged += new System.EventHandler(this.OnEditedObjectChanged);
			((ComboBox)m_Control).DropDownStyle = ComboBoxStyle.DropDownList;
			((ComboBox)m_Control).Sorted = false;
		}

		#endregion

		#region Public methods

		public override object GetControlObject()
		{
			// This is -1 when no option is selected.
			return ((ComboBox)m_Control).SelectedIndex;
		}

		public override void SetControlObject(object obj)
		{
			// The cell holds the index of the option to select.
			((ComboBox)m_Control).SelectedIndex = (int)obj;
		}

		#endregion

		#region Protected methods

        /// <summary>
        /// The row fits the combo box plus the top and bottom margins, so a PreferredHeight of 21
        /// with a margin of 1 gives 23.
        /// </summary>
        protected override int GetMinimumHeight()
		{
			return (((ComboBox)m_Control).PreferredHeight + (m_nYMargin * 2));
		}

		#endregion
	}
}
