/*
 * Drives a shown DataGrid through the five custom column styles and checks what reaches the
 * DataTable. Each test builds a GridHost and moves the current cell to get the editing control
 * that the style places in the grid. It changes that control, then moves to another row, which is
 * what commits the edit to the row. Escape goes through KeyGrid to check rollback, and the last
 * test renders the grid to a bitmap to probe the painted cells.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	/// <summary>
	/// Exposes the protected ProcessGridKey so a test can feed a key straight into the grid's key
	/// handling without focus or a message loop. Press returns whether the grid handled the key.
	/// </summary>
	sealed class KeyGrid : DataGrid
	{
		public bool Press(Keys key)
		{
			return ProcessGridKey(new KeyEventArgs(key));
		}
	}

	/// <summary>
	/// A shown Form with a DataGrid over a two-row DataTable whose table style uses the five column
	/// styles, in the order Color, Level, Date, Fill, Line.
	/// </summary>
	sealed class GridHost : IDisposable
	{
		public readonly DataTable Table = new DataTable("T");
		public readonly KeyGrid Grid = new KeyGrid();
		readonly Form m_Form = new Form();
		/// <summary>
		/// Ticks on the UI thread whenever the tests pump messages through Application.DoEvents, so
		/// it can close dialogs that would otherwise block.
		/// </summary>
		readonly Timer m_Closer = new Timer();

		/// <summary>
		/// date0 becomes row 0's Date cell. That column is typed object, so a test can store a
		/// number, a numeric string, other text or DBNull there.
		/// </summary>
		public GridHost(object date0)
		{
			Table.Columns.Add("Color", typeof(Color));
			Table.Columns.Add("Level", typeof(int));
			Table.Columns.Add("Date", typeof(object));
			Table.Columns.Add("Fill", typeof(FillEffect));
			Table.Columns.Add("Line", typeof(LineProperties));
			// Level values index the combo list: row 0 starts at 1, which is "Low".
			Table.Rows.Add(Color.Red, 1, date0, new FillEffect(Color.Lime), new LineProperties(3, Color.Blue));
			Table.Rows.Add(Color.Green, 0, 2.0, new FillEffect(Color.Yellow), new LineProperties(1, Color.Black));

			DataGridTableStyle style = new DataGridTableStyle();
			// The mapping name matches the table name "T", so the grid uses this style rather than
			// generating default columns.
			style.MappingName = "T";
			style.PreferredRowHeight = 24;
			style.GridColumnStyles.Add(new DataGridColorColumnStyle());
			style.GridColumnStyles.Add(new DataGridComboBoxColumnStyle(new ArrayList { "None", "Low", "High" }));
			style.GridColumnStyles.Add(new DataGridDateTimeColumnStyle(DataGridDateTimeFormat.Date, "", CultureInfo.InvariantCulture));
			style.GridColumnStyles.Add(new DataGridFillEffectColumnStyle());
			style.GridColumnStyles.Add(new DataGridLinePropertiesColumnStyle());
			// Style i is bound to column i by name, so the styles must be added in the same order
			// as the table columns.
			for (int i = 0; i < 5; i++)
			{
				style.GridColumnStyles[i].MappingName = Table.Columns[i].ColumnName;
				style.GridColumnStyles[i].Width = 60;
			}
			Grid.TableStyles.Add(style);
			Grid.DataSource = Table;
			Grid.Bounds = new Rectangle(0, 0, 400, 200);
			m_Form.Controls.Add(Grid);
			m_Form.Show();
			// A failing cell paint shows a message box; close it so a test fails instead of blocking.
			m_Closer.Interval = 100;
			// Only modal forms owned by this thread are closed. ToArray snapshots OpenForms first,
			// because closing a form changes that collection while it is being enumerated.
			m_Closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToArray()) f.Close(); };
			m_Closer.Start();
		}

		/// <summary>
		/// Puts the grid's current cell on (row, col) and returns the control that edits it.
		/// </summary>
		public T Edit<T>(int row, int col) where T : Control
		{
			// DoEvents lets the grid place its editor before the query. Single also fails the test
			// when zero controls or more than one control of type T are hosted.
			Grid.CurrentCell = new DataGridCell(row, col);
			Application.DoEvents();
			return Grid.Controls.OfType<T>().Single();
		}

		public void MoveTo(int row)
		{
			// The column is kept and only the row changes. Leaving the row is the step that
			// commits a pending edit.
			Grid.CurrentCell = new DataGridCell(row, Grid.CurrentCell.ColumnNumber);
			Application.DoEvents();
		}

		public void Dispose()
		{
			// The timer is disposed first so it stops closing forms before the host form is torn
			// down.
			m_Closer.Dispose();
			m_Form.Dispose();
		}
	}

	public class DataGridTests
	{
		static GridHost Host(object date0 = null)
		{
			// The default Date cell holds a ToOADate double, the same form the date style writes
			// back.
			return new GridHost(date0 ?? new DateTime(2024, 1, 15).ToOADate());
		}

		[Fact]
		public void EditedCellsCommitOnRowChange()
		{
			using GridHost h = Host();
			h.Edit<NColorButton>(0, 0).Color = Color.Navy;
			h.MoveTo(1);
			Assert.Equal(Color.Navy, h.Table.Rows[0][0]);

			ComboBox combo = h.Edit<ComboBox>(0, 1);
			// Row 0's Level of 1 shows as combo index 1, and choosing index 2 stores the int 2:
			// the index is the stored value.
			Assert.Equal(1, combo.SelectedIndex);
			combo.SelectedIndex = 2;
			h.MoveTo(1);
			Assert.Equal(2, h.Table.Rows[0][1]);

			DateTimePicker dtp = h.Edit<DateTimePicker>(0, 2);
			Assert.Equal(new DateTime(2024, 1, 15), dtp.Value.Date);
			dtp.Value = new DateTime(2020, 2, 29);
			h.MoveTo(1);
			// The picked date is stored as an OADate double, not as a DateTime.
			Assert.Equal(new DateTime(2020, 2, 29).ToOADate(), h.Table.Rows[0][2]);

			FillEffect fe = new FillEffect(Color.Purple);
			h.Edit<NFillEffectButton>(0, 3).FillEffect = fe;
			h.MoveTo(1);
			// Same, not Equal: the object the button holds is what is committed.
			Assert.Same(fe, h.Table.Rows[0][3]);

			LineProperties lp = new LineProperties(5, Color.Olive);
			h.Edit<NLineButton>(0, 4).LineProperties = lp;
			h.MoveTo(1);
			Assert.Same(lp, h.Table.Rows[0][4]);
		}

		[Fact]
		public void EditingClonesTheCellObject()
		{
			using GridHost h = Host();
			FillEffect fe = h.Edit<NFillEffectButton>(0, 3).FillEffect;
			// Reading from an editor returns a copy holding the row's values (Lime, width 3), so
			// changes in the button don't reach the row until commit.
			Assert.NotSame(h.Table.Rows[0][3], fe);
			Assert.Equal(Color.Lime, fe.Color);
			LineProperties lp = h.Edit<NLineButton>(0, 4).LineProperties;
			Assert.NotSame(h.Table.Rows[0][4], lp);
			Assert.Equal(3, lp.Width);
		}

		[Fact]
		public void EscapeRollsBack()
		{
			using GridHost h = Host();
			NColorButton button = h.Edit<NColorButton>(0, 0);
			button.Color = Color.Navy;
			// Escape restores the original Red in the editor, and the later row change stores
			// nothing.
			Assert.True(h.Grid.Press(Keys.Escape));
			Assert.Equal(Color.Red, button.Color);
			h.MoveTo(1);
			Assert.Equal(Color.Red, h.Table.Rows[0][0]);

			ComboBox combo = h.Edit<ComboBox>(0, 1);
			combo.SelectedIndex = 0;
			Assert.True(h.Grid.Press(Keys.Escape));
			Assert.Equal(1, combo.SelectedIndex);
			h.MoveTo(1);
			Assert.Equal(1, h.Table.Rows[0][1]);
		}

		[Fact]
		public void DateCellsReadNumbersAndFallBack()
		{
			using GridHost h = Host("45306.5");
			// The numeric string is read as an OADate number; its .5 fraction is the 12:00 time
			// the picker shows.
			Assert.Equal(new DateTime(2024, 1, 15, 12, 0, 0), h.Edit<DateTimePicker>(0, 2).Value);
			// unreadable and empty cells are left as they are unless the user picks a date
			h.Table.Rows[1][2] = "soon";
			h.Edit<DateTimePicker>(1, 2);
			h.MoveTo(0);
			Assert.Equal("soon", h.Table.Rows[1][2]);
			h.Table.Rows[1][2] = DBNull.Value;
			DateTimePicker dtp = h.Edit<DateTimePicker>(1, 2);
			h.MoveTo(0);
			Assert.Equal(DBNull.Value, h.Table.Rows[1][2]);
			// Returning to row 1 rebinds the same picker to that cell. Only a value set after this
			// counts as a pick, so the OADate double then replaces DBNull.
			h.MoveTo(1);
			dtp.Value = new DateTime(2021, 3, 4);
			h.MoveTo(0);
			Assert.Equal(new DateTime(2021, 3, 4).ToOADate(), h.Table.Rows[1][2]);
		}

		[Fact]
		public void CellsPaintTheirValues()
		{
			using GridHost h = Host();
			// The current cell is moved off row 0 so that row is painted by the styles rather than
			// covered by editor controls.
			h.Grid.CurrentCell = new DataGridCell(1, 1);
			using Bitmap bmp = new Bitmap(h.Grid.Width, h.Grid.Height);
			h.Grid.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
			Func<int, Rectangle> cell = col => h.Grid.GetCellBounds(0, col);
			Func<int, Point> mid = col => new Point(cell(col).Left + cell(col).Width / 2, cell(col).Top + cell(col).Height / 2);

			Rectangle c = cell(0);
			// The colour cell's leftmost pixel stays white and the next is black, so the swatch
			// frame sits one pixel inside the cell.
			Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(c.Left, c.Top + 5).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(c.Left + 1, c.Top + 5).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(mid(0).X, mid(0).Y).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(mid(3).X, mid(3).Y).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(mid(4).X, mid(4).Y).ToArgb());
			// The line cell is blue at its centre but white four pixels below its top, so the line
			// is a thin band across the middle.
			Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(mid(4).X, cell(4).Top + 4).ToArgb());
		}
	}
}
