/*
 * Tests the fill effect dialog and the selector controls it is built from. Edit calls the type
 * editor, whose EditValue shows the dialog modally. An Application.Idle handler then finds the
 * visible dialog owned by this thread, runs the test's checks on its private NFillEffectUC through
 * reflection, and clicks OK or Cancel so that EditValue returns. An exception thrown inside the
 * handler forces Cancel, so the dialog still closes, and is rethrown afterwards. The remaining
 * tests drive NImageSelector, the colour selector and the colour button directly, with no dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xceed.Chart.GLCore;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	public class FillEffectDialogTests
	{
		/// <summary>
		/// Reads a private instance field by name. If the name is absent, GetField returns null and
		/// the call fails with a NullReferenceException.
		/// </summary>
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>
		/// Opens the fill effect type editor on fill; once the dialog shows, runs edit on its
		/// NFillEffectUC and clicks OK or Cancel. Returns the editor's result.
		/// </summary>
		static object Edit(FillEffect fill, Action<NFillEffectUC> edit, bool ok)
		{
			Exception error = null;
			// Declared before the lambda is assigned so the handler can capture itself and
			// unsubscribe.
			EventHandler idle = null;
			idle = (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					// Application.Idle is global under Mono: only this thread's dialog is ours.
					if (!(form is NFillEffectDialog) || !form.Visible || form.InvokeRequired)
						continue;
					// Unsubscribing before the edit runs stops another Idle, raised while the edit
					// or the click pumps messages, from handling the same dialog twice.
					Application.Idle -= idle;
					try { edit(Field<NFillEffectUC>(form, "m_FillEffectUC")); }
					catch (Exception ex) { error = ex; ok = false; }
					Field<Button>(form, ok ? "m_OKButton" : "m_CancelButton").PerformClick();
					return;
				}
			};
			Application.Idle += idle;
			// EditValue blocks until the dialog closes; the dialog's own modal loop raises the
			// Idle events the handler answers.
			object result = new NFillEffectTypeEditor().EditValue(null, null, fill);
			if (error != null)
				throw new Exception("edit failed", error);
			return result;
		}

		/// <summary>
		/// The preview panel shows what expected renders at the panel's size.
		/// </summary>
		static void AssertPreview(NFillEffectUC uc, FillEffect expected)
		{
			NImageSelector preview = Field<NImageSelector>(uc, "nPreviewImageSelector1");
			// The first panel's Position is the rectangle inside the selector where the preview is
			// drawn.
			Rectangle r = ((NBasePanel)preview.Panels[0]).Position;
			using (Bitmap shot = new Bitmap(preview.Width, preview.Height))
			using (Bitmap want = expected.RenderToBitmap(r.Size))
			{
				preview.DrawToBitmap(shot, new Rectangle(Point.Empty, preview.Size));
				// Three probes are taken: 2 px in from the top-left, the centre, and 3 px in from
				// the bottom-right. Each is offset by the panel position in the screenshot but not
				// in the reference bitmap.
				foreach (Point p in new Point[] { new Point(2, 2), new Point(r.Width / 2, r.Height / 2), new Point(r.Width - 3, r.Height - 3) })
					Assert.Equal(want.GetPixel(p.X, p.Y).ToArgb(), shot.GetPixel(r.X + p.X, r.Y + p.Y).ToArgb());
			}
		}

		[Fact]
		public void OpensOnTheColourTabAndCancelKeepsTheValue()
		{
			FillEffect fill = new FillEffect(Color.Blue);
			fill.SetTransparencyPercent(30);
			int argb = fill.Color.ToArgb();

			object result = Edit(fill, uc =>
			{
				// A plain colour fill opens on tab 0, with its 30 percent transparency shown on
				// the scroll bar and label.
				Assert.Equal(0, Field<TabControl>(uc, "fillEffectType").SelectedIndex);
				NColorImageSelector colors = Field<NColorImageSelector>(uc, "nColorImageSelector1");
				Assert.NotNull(colors.SelectedPanel);
				Assert.Equal(Color.Blue.ToArgb(), colors.SelectedColor.ToArgb());
				Assert.Equal(30, Field<HScrollBar>(uc, "TransparencyScrollBar").Value);
				Assert.Equal("30%", Field<Label>(uc, "TransparencyPercentLabel").Text);
				AssertPreview(uc, new FillEffect(Color.Blue));

				// The colour and tab are changed before Cancel, so the assertions below check that
				// none of this reached the original fill.
				colors.SelectedPanelIndex = 0;
				Field<TabControl>(uc, "fillEffectType").SelectedIndex = (int)FillEffectType.Pattern;
			}, false);

			// Cancel returns the very object passed in, with its type and ARGB unchanged.
			Assert.Same(fill, result);
			Assert.Equal(FillEffectType.Color, fill.FEType);
			Assert.Equal(argb, fill.Color.ToArgb());
		}

		[Fact]
		public void GradientTabGivesTheChosenGradient()
		{
			FillEffect fill = (FillEffect)Edit(new FillEffect(Color.Blue), uc =>
			{
				Field<TabControl>(uc, "fillEffectType").SelectedIndex = (int)FillEffectType.Gradient;
				Field<RadioButton>(uc, "VerticalRadioButton").Checked = true;
				NGradientImageSelector variants = Field<NGradientImageSelector>(uc, "nGradientImageSelector1");
				Assert.Equal(4, variants.Panels.Count);
				// Panel index 2 corresponds to Variant3, as the expected fill and the final
				// asserts show.
				variants.SelectedPanelIndex = 2;
				Field<NColorButton>(uc, "nBeginGradientColorButton").Color = Color.Red;
				Field<NColorButton>(uc, "nEndGradientColorButton").Color = Color.Yellow;
				FillEffect expected = new FillEffect();
				expected.SetGradient(GradientStyle.Vertical, GradientVariant.Variant3, Color.Red, Color.Yellow);
				AssertPreview(uc, expected);

				// FromCenter has two variants: the third folds onto the first.
				Field<RadioButton>(uc, "FromCenterRadioButton").Checked = true;
				Assert.Equal(2, variants.Panels.Count);
				Assert.Equal(0, variants.SelectedPanelIndex);
				// Going back to Vertical and selecting index 2 again means the value accepted on
				// OK is Variant3, not the folded choice.
				Field<RadioButton>(uc, "VerticalRadioButton").Checked = true;
				variants.SelectedPanelIndex = 2;
			}, true);

			Assert.Equal(FillEffectType.Gradient, fill.FEType);
			Assert.Equal(GradientStyle.Vertical, fill.GradientStyle);
			Assert.Equal(GradientVariant.Variant3, fill.GradientVariant);
			Assert.Equal(Color.Red.ToArgb(), fill.BeginColor.ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), fill.EndColor.ToArgb());
		}

		[Fact]
		public void PatternTabGivesTheChosenPattern()
		{
			FillEffect fill = (FillEffect)Edit(new FillEffect(Color.Blue), uc =>
			{
				Field<TabControl>(uc, "fillEffectType").SelectedIndex = (int)FillEffectType.Pattern;
				NPatternImageSelector patterns = Field<NPatternImageSelector>(uc, "nPatternImageSelector1");
				// There is one panel per pattern, 48 in all, and the whole grid must fit the
				// control's client area.
				Assert.Equal(48, patterns.Panels.Count);
				Assert.True(patterns.GetSize().Width <= patterns.ClientSize.Width && patterns.GetSize().Height <= patterns.ClientSize.Height);
				// The panel index is the PatternType value, and the name label follows the
				// selection.
				patterns.SelectedPanelIndex = (int)PatternType.Weave;
				Field<NColorButton>(uc, "nBeginPatternColorButton").Color = Color.Green;
				Field<NColorButton>(uc, "nEndPatternColorButton").Color = Color.White;
				Assert.Equal(FillEffect.GetPatternName(PatternType.Weave), Field<Label>(uc, "PatternNameLabel").Text);
				FillEffect expected = new FillEffect();
				expected.SetPattern(PatternType.Weave, Color.Green, Color.White);
				AssertPreview(uc, expected);
			}, true);

			Assert.Equal(FillEffectType.Pattern, fill.FEType);
			Assert.Equal(PatternType.Weave, fill.PatternType);
			Assert.Equal(Color.Green.ToArgb(), fill.BeginColor.ToArgb());
			Assert.Equal(Color.White.ToArgb(), fill.EndColor.ToArgb());
		}

		/// <summary>
		/// Exposes the protected mouse and key handlers so selection can be driven without real
		/// input.
		/// </summary>
		class Selector : NImageSelector
		{
			public void Click(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
		}

		[Fact]
		public void SelectorLaysOutAndSelectsByMouseAndKeys()
		{
			Selector sel = new Selector();
			sel.PanelSize = new Size(20, 20);
			sel.PanelDistance = new Size(2, 2);
			sel.Size = new Size(70, 100);
			for (int i = 0; i < 7; i++)
				sel.AddPanel(new NColorPanel(sel, Color.FromArgb(i, 0, 0), 4));
			// (70 - 2) / 22 = 3 columns, 3 rows.
			Assert.Equal(new Rectangle(24, 24, 20, 20), ((NBasePanel)sel.Panels[4]).Position);
			// Three columns and three rows of 20 px panels with 2 px gaps, plus the leading and
			// trailing gaps: 2 + 3 × 22 = 68 each way.
			Assert.Equal(new Size(68, 68), sel.GetSize());
			int changes = 0;
			sel.SelectedItemChanged += (s, e) => changes++;

			// (30, 30) lies inside panel 4, which spans 24 to 44 on both axes.
			sel.Click(30, 30);
			Assert.Equal(4, sel.SelectedPanelIndex);
			// Down from index 4 would be index 7, past the last of the seven panels, so the
			// selection stays put.
			sel.Key(Keys.Down);
			Assert.Equal(4, sel.SelectedPanelIndex);
			sel.Key(Keys.Right);
			sel.Key(Keys.Up);
			Assert.Equal(2, sel.SelectedPanelIndex);
			// Delete is ignored until AcceptDeleteButton is set.
			sel.Key(Keys.Delete);
			Assert.Equal(7, sel.Panels.Count);
			sel.AcceptDeleteButton = true;
			sel.Key(Keys.Delete);
			Assert.Equal(6, sel.Panels.Count);
			// After panel 2 is deleted, the old panel 3 moves into index 2 and is selected. The
			// four change events come from the click, Right, Up and the delete.
			Assert.Equal(Color.FromArgb(3, 0, 0), ((NColorPanel)sel.SelectedPanel).Color);
			Assert.Equal(PanelState.psSelected, sel.SelectedPanel.PanelState);
			Assert.Equal(4, changes);
			sel.DeletePanel(5);
			Assert.Equal(2, sel.SelectedPanelIndex);

			// With two columns the five remaining panels form three rows. Panel 2 starts row 1 at
			// (2, 24), and the size is 2 + 2 × 22 = 46 wide by 68 high.
			sel.LayoutStrategy = LayoutStrategy.lsHorizontalMaxCol;
			sel.MaxColCount = 2;
			sel.RearrangePanels();
			Assert.Equal(new Rectangle(2, 24, 20, 20), ((NBasePanel)sel.Panels[2]).Position);
			Assert.Equal(new Size(46, 68), sel.GetSize());
		}

		[Fact]
		public void ColourOutsideThePaletteSelectsNoPanel()
		{
			NColorImageSelector colors = new NColorImageSelector();
			// A colour not in the palette selects no panel, but SelectedColor still returns it.
			colors.SelectedColor = Color.FromArgb(1, 2, 3);
			Assert.Null(colors.SelectedPanel);
			Assert.Equal(Color.FromArgb(1, 2, 3), colors.SelectedColor);
		}

		[Fact]
		public void ColourButtonPaintsItsSwatchAndArrow()
		{
			NColorButton colorButton = new NColorButton();
			colorButton.ButtonImageType = ButtonImageType.Arrow;
			colorButton.Color = Color.Red;
			colorButton.Size = new Size(75, 23);
			using (Bitmap shot = new Bitmap(75, 23))
			{
				colorButton.DrawToBitmap(shot, new Rectangle(0, 0, 75, 23));
				// (30, 11) falls inside the red swatch of the 75 by 23 button.
				Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(30, 11).ToArgb());
				// The arrow sits right of the swatch.
				Assert.Equal(SystemColors.ControlText.ToArgb(), shot.GetPixel(64, 12).ToArgb());
			}
		}
	}
}
