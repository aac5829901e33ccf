/*
 * A text-box-based grid column that edits dates with a DateTimePicker. The constructor maps a
 * DataGridDateTimeFormat to both the column's display format (standard specifiers d, D, T, F or a
 * custom pattern) and the picker's format. Cells are written as OLE Automation dates (double) and
 * read back as DateTime. Null, DBNull and unconvertible cells read as DBNull, and null or DBNull
 * is written as DBNull.
 */
namespace Xceed.Chart.Standard
{
	using System;
	using System.Globalization;

	using System.Windows.Forms;

	public sealed class DataGridDateTimeColumnStyle : DataGridTextControlColumnStyleBase
	{
		#region Constructor

		public DataGridDateTimeColumnStyle( DataGridDateTimeFormat format, string customFormat, CultureInfo ci) : base()
		{
			// The culture is used with Format when the text-box column shows a value.
			this.FormatInfo = ci;

			// An unlisted format keeps these defaults and leaves the column's Format unchanged.
			DateTimePickerFormat dtpFormat = DateTimePickerFormat.Long;
			string strDtpCustomFormat = string.Empty;
			bool bShowUpDown = false;

			switch(format)
			{
				case DataGridDateTimeFormat.CustomDateTime:
					this.Format = customFormat;
					dtpFormat = DateTimePickerFormat.Custom;
					strDtpCustomFormat = customFormat;
					break;
				case DataGridDateTimeFormat.Date:
					this.Format = "d";
					dtpFormat = DateTimePickerFormat.Short;
					break;
				case DataGridDateTimeFormat.LongDate:
					this.Format = "D";
					dtpFormat = DateTimePickerFormat.Long;
					break;
				case DataGridDateTimeFormat.Time:
					this.Format = "T";
					// The custom string has no effect here, because the picker uses CustomFormat
					// only with the Custom format.
					strDtpCustomFormat = "HH-mm-ss";
					dtpFormat = DateTimePickerFormat.Time;
					bShowUpDown = true;
					break;
				// The picker shows a custom pattern with hyphens between hours, minutes and
				// seconds. It uses a spin control instead of the drop-down calendar.
				case DataGridDateTimeFormat.DateTime:
					this.Format = "F";
					dtpFormat = DateTimePickerFormat.Custom;
					strDtpCustomFormat = "yyyy-MM-dd HH-mm-ss";
					bShowUpDown = true;
					break;
				default:
					break;
			}
			DateTimePicker dtp = new DateTimePicker();
			m_Control = dtp;
			m_Control.Visible = false;
			dtp.Format = dtpFormat;
			dtp.CustomFormat = strDtpCustomFormat;
			dtp.ShowUpDown = bShowUpDown;

			dtp.ValueChanged += new System.EventHandler(this.OnEditedObjectChanged);
		}

		#endregion

		#region Public methods

		public override object GetControlObject()
		{
			DateTimePicker dtp = (DateTimePicker)m_Control;
			return(dtp.Value);
		}

		public override void SetControlObject(object obj) 
		{
			DateTimePicker dtp = (DateTimePicker)m_Control;
			// A DBNull from GetColumnValueAtRow leaves the picker as it is.
			if(obj is DateTime)
				dtp.Value = (DateTime)obj;
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// A date is stored as its OLE Automation number, so 1900-01-01 at midnight becomes 2.0. A
		/// value that is not a DateTime fails the cast, and Commit then rolls back and returns
		/// false.
		/// </summary>
		protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
		{
			if(value == null || value == System.DBNull.Value )
			{
				base.SetColumnValueAtRow(source, rowNum, System.DBNull.Value);
				return;
			}

			System.DateTime dt = (System.DateTime)value;
			base.SetColumnValueAtRow(source, rowNum, dt.ToOADate() );
		}

		protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
		{
			object objDate = base.GetColumnValueAtRow(source, rowNum);

			// A null or DBNull cell is returned as DBNull.
			if(objDate == null || objDate == System.DBNull.Value)
			{
                return System.DBNull.Value;
			}

			// A stored DateTime is returned unchanged. Anything else is converted to a double and
			// then to a date, so 2.5 reads as 1900-01-01 at 12:00.
			if(objDate is System.DateTime)
			{
				return(objDate);
			}

			System.DateTime dtDate;

			try
			{
                dtDate = System.DateTime.FromOADate(Xceed.Chart.Utilities.CommonFunctions.ToDouble(objDate));

            }
			catch
			{
                // Values that cannot be converted are read as an empty cell.
                return System.DBNull.Value;
            }

			return(dtDate);
		}

        /// <summary>
        /// The row fits the picker plus the top and bottom margins.
        /// </summary>
        protected override int GetMinimumHeight()
		{
			return (((DateTimePicker)m_Control).PreferredHeight + (m_nYMargin * 2));
		}

		#endregion

	}
}
namespace Xceed.Chart.Standard
{
	/// <summary>
	/// Chooses the display and picker formats in the DataGridDateTimeColumnStyle constructor.
	/// </summary>
	public enum DataGridDateTimeFormat
	{
		CustomDateTime,
		Date,
		LongDate,
		Time,
		DateTime
	}
}
