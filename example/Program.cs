/*
 * Shows a DataGrid bound to a three-row table whose columns are edited through the chart library's
 * column styles, beside a PropertyGrid on a Settings instance. Main builds the table, then a table
 * style whose column styles AddColumn maps to the table's columns by name, binds the grid and
 * docks both controls in one form.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Xceed.Chart.Standard;

namespace Example
{
	/// <summary>
	/// The object the PropertyGrid edits: each property opens the library's editor for its type.
	/// </summary>
	public class Settings
	{
		public FillEffect Fill { get; set; } = new FillEffect(Color.SteelBlue);
		public BackgroundFillEffect Background { get; set; } = new BackgroundFillEffect();
		public FrameProperties Frame { get; set; } = new FrameProperties();
		public InteractivityOperationsCollection Interactivity { get; set; } = new InteractivityOperationsCollection();
	}

	static class Program
	{
		/// <summary>
		/// WinForms needs a single-threaded apartment, and the PropertyGrid's editors and dialogs
		/// depend on it.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();

			DataTable table = new DataTable("Series");
			table.Columns.Add("Color", typeof(Color));
			table.Columns.Add("Level", typeof(int));
			table.Columns.Add("Date", typeof(double));
			table.Columns.Add("Fill", typeof(FillEffect));
			table.Columns.Add("Line", typeof(LineProperties));
			table.Rows.Add(Color.Red, 0, new DateTime(2024, 1, 15).ToOADate(), new FillEffect(Color.Orange), new LineProperties(1, Color.Black));
			table.Rows.Add(Color.Green, 1, new DateTime(2024, 6, 1).ToOADate(), new FillEffect(Color.LightGreen), new LineProperties(3, Color.Blue));
			table.Rows.Add(Color.Blue, 2, new DateTime(2025, 3, 9).ToOADate(), new FillEffect(Color.Violet), new LineProperties(2, Color.Red));
			// No add-new row: Mono's grid starts editing it before the row exists, and the column
			// styles edit values only.
			table.DefaultView.AllowNew = false;

			DataGridTableStyle style = new DataGridTableStyle();
			// The grid applies a table style only when its MappingName matches the bound table's
			// name, here Series.
			style.MappingName = table.TableName;
			style.PreferredRowHeight = 24;
			AddColumn(style, new DataGridColorColumnStyle(), "Color");
			// The three rows hold Levels 0, 1 and 2, one for each entry of this list.
			AddColumn(style, new DataGridComboBoxColumnStyle(new ArrayList { "None", "Low", "High" }), "Level");
			AddColumn(style, new DataGridDateTimeColumnStyle(DataGridDateTimeFormat.Date, string.Empty, CultureInfo.InvariantCulture), "Date");
			AddColumn(style, new DataGridFillEffectColumnStyle(), "Fill");
			AddColumn(style, new DataGridLinePropertiesColumnStyle(), "Line");

			DataGrid grid = new DataGrid();
			grid.Dock = DockStyle.Fill;
			grid.TableStyles.Add(style);
			grid.DataSource = table;

			PropertyGrid properties = new PropertyGrid();
			properties.Dock = DockStyle.Left;
			properties.Width = 300;
			properties.SelectedObject = new Settings();

			Form form = new Form();
			form.Text = "Chart editors";
			form.ClientSize = new Size(900, 400);
			// Docking lays out the last-added control first, so the property grid takes the left
			// 300 pixels and the grid fills what remains.
			form.Controls.Add(grid);
			form.Controls.Add(properties);
			Application.Run(form);
		}

		static void AddColumn(DataGridTableStyle style, DataGridColumnStyle column, string name)
		{
			// The style binds to the DataTable column whose name equals MappingName.
			column.MappingName = name;
			column.HeaderText = name;
			// Five columns of 110 pixels take 550, which fits beside the 300-pixel property grid
			// in the 900-pixel client width.
			column.Width = 110;
			style.GridColumnStyles.Add(column);
		}
	}
}
