/*
 * Drives the fill effect dialog and its advanced gradient page through private fields and handlers
 * reached by reflection, then checks the results by reading panels, rendering into bitmaps and
 * comparing pixel colors. Each test opens a dialog with Open, works its controls, and commits
 * through OK, which clicks the OK button and then disposes the dialog. Modal editors are worked by
 * a handler that OnNextDialog registers before the click that opens them. The constructor saves
 * and deletes the registry subkey, and Dispose restores it, so each test starts without values
 * under that key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Xceed.Chart.GLCore;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	public class AdvancedGradientTests : IDisposable
	{
		const string Key = @"Software\Chart\AdvancedGradients";
		readonly Dictionary<string, object> m_Saved;

		public AdvancedGradientTests()
		{
			// Only the values directly under the key are saved. If the key does not exist, m_Saved
			// stays null and Dispose leaves the key deleted.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
				if (key != null)
					m_Saved = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
			Registry.CurrentUser.DeleteSubKeyTree(Key, false);
		}

		public void Dispose()
		{
			// Deleting first keeps values a test wrote from mixing with the restored ones.
			Registry.CurrentUser.DeleteSubKeyTree(Key, false);
			if (m_Saved != null)
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
					foreach (KeyValuePair<string, object> value in m_Saved)
						key.SetValue(value.Key, value.Value);
		}

		static T F<T>(object o, string name)
		{
			// Finds only private instance fields of the runtime type, not those declared on a base
			// class. An unknown name makes GetField return null, and the call then throws
			// NullReferenceException.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static NFillEffectDialog Open(FillEffect fe, out NFillEffectUC uc)
		{
			NFillEffectDialog dialog = new NFillEffectDialog(ref fe);
			// Show rather than ShowDialog, so the call returns and the test keeps working the
			// dialog on this thread.
			dialog.Show();
			uc = F<NFillEffectUC>(dialog, "m_FillEffectUC");
			return dialog;
		}

		static void OK(NFillEffectDialog dialog)
		{
			F<Button>(dialog, "m_OKButton").PerformClick();
			// FillDrawsTheChosenGradientAfterOK reads dialog.FillEffect after this Dispose.
			dialog.Dispose();
		}

		static void ClickAG(NFillEffectUC uc, string button)
		{
			// ToolBarButton has no PerformClick, so the click handler is invoked directly with a
			// null sender and event args that carry the named button.
			typeof(NFillEffectUC).GetMethod("AGManagerToolBar_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(uc, new object[] { null, new ToolBarButtonClickEventArgs(F<ToolBarButton>(uc, button)) });
		}

		/// <summary>
		/// Runs act on the next shown dialog of type T, from the dialog's own message loop. Idle is
		/// global under Mono: only this thread's dialog is ours.
		/// </summary>
		static void OnNextDialog<T>(Action<T> act) where T : Form
		{
			// Declared as null first so the lambda can unsubscribe itself. The handler removes
			// itself before calling act, so act runs once. Until a visible form of type T created
			// on this thread exists, each Idle just returns.
			EventHandler idle = null;
			idle = (s, e) =>
			{
				T form = Application.OpenForms.OfType<T>().ToArray().FirstOrDefault(f => f.Visible && !f.InvokeRequired);
				if (form == null)
					return;
				Application.Idle -= idle;
				act(form);
			};
			Application.Idle += idle;
		}

		static void Near(Color expected, Color actual)
		{
			// Alpha is ignored. With expected (176,0,0), an actual (170,3,2) sums 6+3+2=11 and
			// passes, while (168,3,2) sums 13 and fails.
			Assert.True(Math.Abs(expected.R - actual.R) + Math.Abs(expected.G - actual.G) + Math.Abs(expected.B - actual.B) < 12,
				"expected " + expected + " got " + actual);
		}

		static Color Corner(NBasePanel panel)
		{
			using (Bitmap bmp = new Bitmap(100, 100))
			{
				using (Graphics g = Graphics.FromImage(bmp))
					panel.Draw(g);
				// Samples 4 pixels inside the panel's top-left corner, away from a centered spot.
				// A Position past 95 on either axis makes GetPixel throw
				// ArgumentOutOfRangeException.
				return bmp.GetPixel(panel.Position.X + 4, panel.Position.Y + 4);
			}
		}

		[Fact]
		public void EachSchemeShowsItsOwnGradients()
		{
			NFillEffectDialog dialog = Open(new FillEffect(), out NFillEffectUC uc);
			ComboBox combo = F<ComboBox>(uc, "PredefinedAGComboBox");
			NAdvancedGradientSelector selector = F<NAdvancedGradientSelector>(uc, "nAdvancedGradientSelector1");
			List<GLAdvancedGradientDescription> all = new List<GLAdvancedGradientDescription>();

			Assert.Equal(25, combo.Items.Count);
			// Index 0 is skipped because it holds the custom gradients (see the other tests). Item
			// i is scheme i-1, so 24 schemes are checked, each showing 4 to 8 panels.
			for (int i = 1; i < combo.Items.Count; i++)
			{
				combo.SelectedIndex = i;
				Assert.InRange(selector.Panels.Count, 4, 8);
				all.AddRange(selector.Panels.Cast<NAdvancedGradientPanel>().Select(p => p.AdvancedGradientDescription));
			}
			// Distinct uses GLAdvancedGradientDescription.Equals, which compares the background
			// and the points in order, so no two panels across all schemes may match.
			Assert.Equal(all.Count, all.Distinct().Count());
			// WhiteOnRed's first gradient: red background, white spot in the middle.
			combo.SelectedIndex = 2;
			Near(Color.FromArgb(0xB0, 0, 0), Corner((NBasePanel)selector.Panels[0]));
			dialog.Dispose();
		}

		[Fact]
		public void CustomGradientIsKeptEditedAndDeleted()
		{
			NFillEffectDialog dialog = Open(new FillEffect(), out NFillEffectUC uc);
			NAdvancedGradientSelector selector = F<NAdvancedGradientSelector>(uc, "nAdvancedGradientSelector1");
			F<ComboBox>(uc, "PredefinedAGComboBox").SelectedIndex = 1 + (int)AdvancedGradientScheme.Sunset;
			selector.SelectedPanelIndex = 2;
			GLAdvancedGradientDescription sunset = ((NAdvancedGradientPanel)selector.SelectedPanel).AdvancedGradientDescription;
			// Copies the third Sunset panel into the custom list. Selecting index 0 then shows
			// that list, and its first panel gets the alias.
			ClickAG(uc, "AGAddToCustomToolBarButton");
			F<ComboBox>(uc, "PredefinedAGComboBox").SelectedIndex = 0;
			selector.SelectedPanelIndex = 0;
			F<TextBox>(uc, "AGAliasTextBox").Text = "Mine";
			OK(dialog);

			dialog = Open(new FillEffect(), out uc);
			selector = F<NAdvancedGradientSelector>(uc, "nAdvancedGradientSelector1");
			// Single fails unless exactly one custom gradient survived the first dialog's OK.
			NAdvancedGradientPanel panel = (NAdvancedGradientPanel)selector.Panels.Cast<object>().Single();
			Assert.Equal("Mine", panel.Alias);
			Assert.Equal(sunset, panel.AdvancedGradientDescription);
			selector.SelectedPanelIndex = 0;
			Near(Color.FromArgb(0x50, 0, 0x28), Corner(panel));

			OnNextDialog<NAdvancedGradientEditor>(editor =>
			{
				F<Button>(editor, "m_AddButton").PerformClick();
				F<Button>(editor, "m_CancelButton").PerformClick();
			});
			ClickAG(uc, "AGEditToolBarButton");
			// The editor added a point and was cancelled, yet the description must still equal the
			// Sunset copy.
			Assert.Equal(sunset, panel.AdvancedGradientDescription);

			OnNextDialog<NAdvancedGradientEditor>(editor =>
			{
				F<GLAdvancedGradientDescription>(editor, "m_Edited").BackgroundColor = Color.Blue;
				F<Button>(editor, "m_AddButton").PerformClick();
				F<NumericUpDown>(editor, "m_XUpDown").Value = 0.9m;
				F<ListBox>(editor, "m_PointsListBox").SelectedIndex = 0;
				F<Button>(editor, "m_RemoveButton").PerformClick();
				F<TextBox>(editor, "m_AliasTextBox").Text = "Edited";
				F<Button>(editor, "m_OKButton").PerformClick();
			});
			ClickAG(uc, "AGEditToolBarButton");
			Assert.Equal("Edited", panel.Alias);
			Assert.Equal(Color.Blue.ToArgb(), panel.AdvancedGradientDescription.BackgroundColor.ToArgb());
			// After adding a point, setting X to 0.9 and removing the point at index 0, one point
			// with X 0.9 must remain.
			Assert.Equal(0.9f, panel.AdvancedGradientDescription.Points.Single().X);
			Near(Color.Blue, Corner(panel));

			ClickAG(uc, "AGDeleteToolBarButton");
			Assert.Empty(selector.Panels);
			// The panel is gone from this dialog, but a fresh selector still finds one custom
			// gradient until OK commits the deletion.
			Assert.Single(new NAdvancedGradientSelector().CustomAdvancedGradients);
			OK(dialog);
			Assert.Empty(new NAdvancedGradientSelector().CustomAdvancedGradients);
		}

		[Fact]
		public void FillDrawsTheChosenGradientAfterOK()
		{
			NFillEffectDialog dialog = Open(new FillEffect(Color.Green), out NFillEffectUC uc);
			NAdvancedGradientSelector selector = F<NAdvancedGradientSelector>(uc, "nAdvancedGradientSelector1");
			F<ComboBox>(uc, "PredefinedAGComboBox").SelectedIndex = 1 + (int)AdvancedGradientScheme.WhiteOnRed;
			selector.SelectedPanelIndex = 0;
			// Casting the enum to a tab index relies on the tabs following FillEffectType order.
			F<TabControl>(uc, "fillEffectType").SelectedIndex = (int)FillEffectType.AdvancedGradient;
			OK(dialog);

			FillEffect fe = dialog.FillEffect;
			Assert.Equal(FillEffectType.AdvancedGradient, fe.FEType);
			using (Bitmap bmp = fe.RenderToBitmap(new Size(40, 40)))
			{
				Near(Color.FromArgb(0xB0, 0, 0), bmp.GetPixel(0, 0));
				// Color.Green has G 128, so G above 200 at the center shows the white spot
				// replaced the starting green fill.
				Assert.True(bmp.GetPixel(20, 20).G > 200);
			}
		}

		[Fact]
		public void AdvancedFormPutsMaterialOnFillOnlyOnOK()
		{
			NFillEffectDialog dialog = Open(new FillEffect(), out NFillEffectUC uc);
			Action<NAdvancedFillEffectPropsForm, string> edit = (form, button) =>
			{
				F<CheckBox>(form, "m_DefaultMaterialCheckBox").Checked = false;
				F<Button>(form, "m_SpecularButton").BackColor = Color.Red;
				F<NumericUpDown>(form, "m_ShininessUpDown").Value = 40;
				F<Button>(form, button).PerformClick();
			};

			OnNextDialog<NAdvancedFillEffectPropsForm>(form => edit(form, "m_CancelButton"));
			F<Button>(uc, "AdvancedButton").PerformClick();
			// After Cancel the control's fill must still hold a default material: black specular
			// and emission, shininess 0.
			Assert.Equal(new GLMaterial(), F<FillEffect>(uc, "m_FillEffect").m_Material);

			OnNextDialog<NAdvancedFillEffectPropsForm>(form => edit(form, "m_OKButton"));
			F<Button>(uc, "AdvancedButton").PerformClick();
			OK(dialog);
			GLMaterial material = dialog.FillEffect.m_Material;
			Assert.Equal(Color.Red.ToArgb(), material.Specular.ToArgb());
			Assert.Equal(40f, material.Shininess);
			// Editing the material must leave the texture mapper at its default: Stretch, rotation
			// 0.
			Assert.Equal(new GLTextureMapper(), dialog.FillEffect.TextureMapper);
		}
	}
}
