/*
 * Exercises the frame and line property dialogs and the GDI drawers behind their previews.
 * OnDialog queues an idle handler that acts on the next visible dialog of a given type; it is
 * registered before the call that opens that dialog modally (ShowEditor, a type editor or a button
 * click). The rendering tests draw into bitmaps and compare pixels with black through Lit, or with
 * the frame's bevel colours. UpdateCounter stands in for a chart control and counts its Update
 * calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Xunit;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	public class LineFrameTests
	{
		/// <summary>
		/// Runs act on the next shown dialog of type T, from the dialog's own message loop.
		/// </summary>
		static void OnDialog<T>(Action<T> act) where T : Form
		{
			// The handler removes itself at the first match, so it acts on one dialog only.
			EventHandler h = null;
			h = (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
					if (f is T && f.Visible)
					{
						Application.Idle -= h;
						act((T)f);
						return;
					}
			};
			Application.Idle += h;
		}

		/// <summary>
		/// The caller owns the returned bitmap.
		/// </summary>
		static Bitmap Preview(Control panel)
		{
			Bitmap bmp = new Bitmap(panel.Width, panel.Height);
			panel.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
			return bmp;
		}

		/// <summary>
		/// Counts Update calls so a test can check that an accepted edit notifies the control
		/// exactly once.
		/// </summary>
		class UpdateCounter : Xceed.Chart.Utilities.IBaseControl
		{
			public int Updates;
			public void Update(Xceed.Chart.Utilities.UpdateHint hint) { Updates++; }
			public void SetNeedAlphaPass() { }
		}

		/// <summary>
		/// Compares exact ARGB values, so grey or blended pixels count as unlit.
		/// </summary>
		static bool Lit(Bitmap bmp, int x, int y)
		{
			return bmp.GetPixel(x, y).ToArgb() == Color.Black.ToArgb();
		}

		[Fact]
		public void ShowEditorOkAppliesRaisedBevelsAndLine()
		{
			FrameProperties frame = new FrameProperties();
			UpdateCounter control = new UpdateCounter();
			frame.SetControl(control);
			Bitmap preview = null;
			OnDialog<NFramePropertiesDialog>(d =>
			{
				// The predefined Raised style makes both bevels raised. Bevel and line widths are
				// then set, and the preview is captured before OK closes the dialog.
				d.m_PredefinedStyleComboBox.SelectedIndex = (int)PredefinedFrameStyle.Raised;
				d.m_BevelWidthUpDown.Value = 3;
				d.m_LineWidthUpDown.Value = 2;
				preview = Preview(d.m_PreviewPanel);
				d.m_OKButton.PerformClick();
			});
			Assert.True(frame.ShowEditor());
			Assert.Equal(BevelStyle.Raised, frame.OuterStyle);
			Assert.Equal(BevelStyle.Raised, frame.InnerStyle);
			Assert.Equal(3, frame.BevelWidth);
			Assert.Equal(2, frame.Width);
			// One accepted edit gives exactly one Update call.
			Assert.Equal(1, control.Updates);

			// Left and top edges light, right and bottom dark: outer bevel 3 wide, inner bevel 3, line 2.
			int l = NFramePropertiesDialog.PreviewMargin;
			// Inside the margin l the left edge reads outer bevel l..l+2, inner bevel l+3..l+5 and
			// black line l+6..l+7, with l+8 not black. The right edge is probed the same way from
			// r.
			int r = preview.Width - 1 - l, y = preview.Height / 2;
			Func<int, int, int> at = (px, py) => preview.GetPixel(px, py).ToArgb();
			Assert.Equal(frame.OuterLight.ToArgb(), at(l + 2, y));
			Assert.Equal(frame.OuterLight.ToArgb(), at(y, l));
			Assert.Equal(frame.OuterDark.ToArgb(), at(r - 2, y));
			Assert.Equal(frame.InnerLight.ToArgb(), at(l + 5, y));
			Assert.Equal(frame.InnerDark.ToArgb(), at(r - 3, y));
			Assert.Equal(frame.InnerDark.ToArgb(), at(y, preview.Height - 1 - l - 5));
			Assert.True(Lit(preview, l + 6, y) && Lit(preview, l + 7, y) && Lit(preview, r - 7, y));
			Assert.False(Lit(preview, l + 8, y) || Lit(preview, r - 8, y));
		}

		[Fact]
		public void CancelLeavesFrameAndTypeEditorOkReturnsEditedCopy()
		{
			FrameProperties frame = new FrameProperties();
			// The editor comes from the type's editor attribute through TypeDescriptor.
			UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetEditor(frame, typeof(UITypeEditor));
			Action<NFramePropertiesDialog, Button> edit = (d, button) =>
			{
				d.m_OuterStyleComboBox.SelectedIndex = (int)BevelStyle.Raised;
				d.m_BevelWidthUpDown.Value = 3;
				button.PerformClick();
			};

			OnDialog<NFramePropertiesDialog>(d => edit(d, d.m_CancelButton));
			// Cancel makes ShowEditor return false. The type editor below returns the same
			// instance, still holding the defaults of None and width 1.
			Assert.False(frame.ShowEditor());
			OnDialog<NFramePropertiesDialog>(d => edit(d, d.m_CancelButton));
			Assert.Same(frame, editor.EditValue(null, null, frame));
			Assert.Equal(BevelStyle.None, frame.OuterStyle);
			Assert.Equal(1, frame.BevelWidth);

			OnDialog<NFramePropertiesDialog>(d => edit(d, d.m_OKButton));
			// OK returns a copy carrying the edits, while the frame passed in keeps its outer
			// style of None.
			FrameProperties edited = (FrameProperties)editor.EditValue(null, null, frame);
			Assert.Equal(BevelStyle.Raised, edited.OuterStyle);
			Assert.Equal(3, edited.BevelWidth);
			Assert.Equal(BevelStyle.None, frame.OuterStyle);
		}

		[Fact]
		public void PatternF0F0Factor2LightsEightOnEightOff()
		{
			// Sets the pattern, factor and width directly on the drawer, without a dialog.
			NLinePreviewDrawer drawer = new NLinePreviewDrawer();
			drawer.m_nLinePattern = 0xF0F0;
			drawer.m_nLineFactor = 2;
			drawer.m_nLineWidth = 2;
			Bitmap h = new Bitmap(70, 10), v = new Bitmap(10, 70);
			using (Graphics g = Graphics.FromImage(h))
			{
				g.Clear(Color.White);
				drawer.DrawLine(g, new Point(0, 4), new Point(64, 4));
			}
			using (Graphics g = Graphics.FromImage(v))
			{
				g.Clear(Color.White);
				drawer.DrawLine(g, new Point(4, 0), new Point(4, 64));
			}
			// Bits 0-3 off and 4-7 on, each covering 2 pixels: pixels 8-15 of every 32 are lit, over 2 rows.
			for (int i = 0; i < 70; i++)
				for (int j = 0; j < 10; j++)
				{
					// For example, i = 12 gives 12 / 8 = 1, which is odd, so it is lit; i = 20
					// gives 2 and is off. Only rows 4 and 5 are lit for a 2-pixel line on row 4,
					// and nothing at or beyond 64. The vertical line is checked with x and y
					// swapped.
					bool bLit = i < 64 && (i / 8) % 2 == 1 && (j == 4 || j == 5);
					Assert.Equal(bLit, Lit(h, i, j));
					Assert.Equal(bLit, Lit(v, j, i));
				}
		}

		[Fact]
		public void SingleFixedFrameIsOnePixelRingOnTheBounds()
		{
			FrameProperties frame = new FrameProperties();
			frame.SetPredefinedFrameStyle(PredefinedFrameStyle.SingleFixed);
			NFrameDrawer drawer = new NFrameDrawer();
			drawer.SetFrameProperties(frame);
			Bitmap bmp = new Bitmap(16, 12);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				// The arguments act as left, top, right and bottom, all inclusive. The ring covers
				// x 2..12 and y 2..9, so (2,2) and (12,9) are lit and (3,3) is not.
				drawer.RenderFrameGDI(g, 2, 2, 12, 9);
			}
			for (int x = 0; x < 16; x++)
				for (int y = 0; y < 12; y++)
				{
					bool bInside = x >= 2 && x <= 12 && y >= 2 && y <= 9;
					bool bRing = bInside && (x == 2 || x == 12 || y == 2 || y == 9);
					Assert.Equal(bRing, Lit(bmp, x, y));
				}
		}
		[Fact]
		public void LineButtonOkReplacesLineAndCancelKeepsIt()
		{
			NLineButton button = new NLineButton();
			button.Size = new Size(60, 24);
			LineProperties original = new LineProperties(1, Color.Red);
			button.LineProperties = original;
			LineProperties changed = null;
			// Records the line properties at the moment LineChanged is raised.
			button.LineChanged += (s, e) => changed = button.LineProperties;
			Action<NLinePropertiesDialog, Button> edit = (d, b) =>
			{
				d.m_WidthUpDown.Value = 3;
				d.m_PatternComboBox.SelectedIndex = 1;
				b.PerformClick();
			};

			// Cancel raises no LineChanged and keeps the very same LineProperties instance.
			OnDialog<NLinePropertiesDialog>(d => edit(d, d.m_CancelButton));
			button.PerformClick();
			Assert.Null(changed);
			Assert.Same(original, button.LineProperties);

			// OK sets a new instance: width 3, pattern entry 1 (0xF0F0) and the original red. The
			// original object keeps its width of 1.
			OnDialog<NLinePropertiesDialog>(d => edit(d, d.m_OKButton));
			button.PerformClick();
			Assert.Same(changed, button.LineProperties);
			Assert.Equal(3, changed.Width);
			Assert.Equal(0xF0F0, changed.Pattern);
			Assert.Equal(Color.Red.ToArgb(), changed.Color.ToArgb());
			Assert.Equal(1, original.Width);

			// The dashed line crosses the middle of the draw rectangle (the face less 5 pixels a side).
			Bitmap bmp = new Bitmap(60, 24);
			button.DrawToBitmap(bmp, new Rectangle(0, 0, 60, 24));
			// The draw rectangle is 24 - 10 = 14 pixels tall, so a 3-pixel line starts at y = 5 +
			// 11 / 2 = 10 and covers rows 10..12. Pattern bits 0..3 are off, so x 5..8 stay clear
			// and x 9 is the first red pixel.
			int y = 5 + (14 - 3) / 2;
			Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5 + 4, y + 2).ToArgb());
			Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(5 + 3, y).ToArgb());
			Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(5 + 4, y + 3).ToArgb());
		}
	}
}
