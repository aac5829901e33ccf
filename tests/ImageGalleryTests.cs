/*
 * Drives the fill effect dialog's image tab through the real type editor and reads its private
 * controls through reflection. The constructor saves the values of the gallery registry key and
 * then deletes the key, and it creates a temporary folder for generated PNGs. Dispose deletes the
 * key again, writes the saved values back and removes the folder. Edit shows the dialog modally
 * and runs its callback from an Application.Idle handler once the dialog is visible. AddImage
 * nests a second idle handler that answers the file picker. The gallery a test writes survives
 * between its Edit calls, so later edits and new NImageGallery() see what earlier ones stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	/// <summary>
	/// The fill effect dialog's image tab. Each test starts with an empty gallery and restores the
	/// user's gallery key afterwards.
	/// </summary>
	public class ImageGalleryTests : IDisposable
	{
		/// <summary>
		/// Holds only the key's own values, not its subkeys. Dispose recreates the key only when at
		/// least one value was saved.
		/// </summary>
		readonly Dictionary<string, object> m_SavedGallery = new Dictionary<string, object>();
		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens. xUnit builds a new instance for each
		/// test, so every test gets its own folder.
		/// </summary>
		readonly string m_Dir = Path.Combine(Path.GetTempPath(), "ImageGalleryTests" + Guid.NewGuid().ToString("N"));

		public ImageGalleryTests()
		{
			// Opened read-only. The result is null when the key does not exist yet, and the check
			// below handles that case.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(NImageGallery.RegistryKey))
			{
				if (key != null)
					foreach (string name in key.GetValueNames())
						m_SavedGallery[name] = key.GetValue(name);
			}
			// Passing false means a missing key raises no exception. Each test therefore starts
			// with an empty gallery whether or not one existed.
			Registry.CurrentUser.DeleteSubKeyTree(NImageGallery.RegistryKey, false);
			Directory.CreateDirectory(m_Dir);
		}

		public void Dispose()
		{
			// Removes whatever the test stored before the saved values are written back.
			Registry.CurrentUser.DeleteSubKeyTree(NImageGallery.RegistryKey, false);
			if (m_SavedGallery.Count > 0)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(NImageGallery.RegistryKey))
					foreach (KeyValuePair<string, object> value in m_SavedGallery)
						key.SetValue(value.Key, value.Value);
			}
			// Deletes the folder recursively, so every generated image goes with it.
			Directory.Delete(m_Dir, true);
		}

		/// <summary>
		/// Writes a solid-colour PNG of the given size and returns its full path. The tests use
		/// that path both as the file to add and as the text they expect the dialog to show.
		/// </summary>
		string MakePng(string name, int width, int height, Color color)
		{
			string file = Path.Combine(m_Dir, name);
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(color);
				bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			}
			return file;
		}

		/// <summary>
		/// Looks up a non-public instance field on the runtime type. Reflection does not return
		/// private fields declared on base classes, so the field must be declared on the object's
		/// own class.
		/// </summary>
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>
		/// Invokes the control's private toolbar click handler directly. It passes a null sender
		/// and event args wrapping the button held in the named field, so the toolbar itself is
		/// bypassed.
		/// </summary>
		static void ClickTool(NFillEffectUC uc, string button)
		{
			uc.GetType().GetMethod("ImageManagerToolBar_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(uc, new object[] { null, new ToolBarButtonClickEventArgs(Field<ToolBarButton>(uc, button)) });
		}

		/// <summary>
		/// Opens the fill effect type editor on fill, runs edit on its NFillEffectUC once the dialog
		/// shows, then clicks OK. Returns the edited fill.
		/// </summary>
		static FillEffect Edit(FillEffect fill, Action<NFillEffectUC> edit)
		{
			// The callback runs inside the dialog's modal message loop, so an exception thrown
			// there is caught and rethrown only after EditValue returns.
			Exception error = null;
			EventHandler idle = null;
			idle = (s, e) =>
			{
				// Application.Idle fires many times, so the handler waits for a visible
				// NFillEffectDialog.
				NFillEffectDialog dialog = Application.OpenForms.OfType<NFillEffectDialog>().FirstOrDefault(f => f.Visible);
				if (dialog == null)
					return;
				// Unsubscribes before running the callback, so idle events raised by nested
				// dialogs such as AddImage's picker cannot re-enter this handler.
				Application.Idle -= idle;
				try { edit(Field<NFillEffectUC>(dialog, "m_FillEffectUC")); }
				catch (Exception ex) { error = ex; }
				// A failed callback closes the dialog with Cancel so the half-done edit is not
				// applied; otherwise OK commits it.
				Field<Button>(dialog, error == null ? "m_OKButton" : "m_CancelButton").PerformClick();
			};
			Application.Idle += idle;
			// Blocks until the dialog closes. The handler must already be subscribed at this
			// point, because the callback can only run during this call.
			object result = new NFillEffectTypeEditor().EditValue(null, null, fill);
			if (error != null)
				throw new Exception("edit failed", error);
			return (FillEffect)result;
		}

		/// <summary>
		/// On the image tab, clicks "..." and picks file in the open file dialog.
		/// </summary>
		static void AddImage(NFillEffectUC uc, string file)
		{
			// Selects the image tab using the enum value as the tab index, so tab order must
			// follow FillEffectType.
			Field<TabControl>(uc, "fillEffectType").SelectedIndex = (int)FillEffectType.Image;
			EventHandler idle = null;
			idle = (s, e) =>
			{
				// Treats any visible form other than the fill effect dialog as the file picker.
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !(f is NFillEffectDialog));
				if (dialog == null)
					return;
				Application.Idle -= idle;
				// Types the path into the first editable combo box whose exact type is ComboBox,
				// then clicks the first button whose text contains "Open".
				dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
				dialog.Controls.Cast<Control>().OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
			};
			Application.Idle += idle;
			// The click opens the picker modally, so AddImage returns only after the idle handler
			// has answered it.
			Field<Button>(uc, "SelectImageButton").PerformClick();
		}

		[Fact]
		public void GalleryKeepsStoredImagesWithAliasesAndDropsMissingFiles()
		{
			// The two images have opposite 2:1 aspects and different colours.
			string sky = MakePng("sky.png", 40, 20, Color.Blue);
			string sea = MakePng("sea.png", 20, 40, Color.Green);

			// Sky is added with the alias "Sky". Sea is then chosen with storing unchecked, so
			// only sky should reach the gallery.
			Edit(new FillEffect(Color.Red), uc =>
			{
				AddImage(uc, sky);
				Assert.Equal(sky, Field<TextBox>(uc, "ImageFileNameTextBox").Text);
				Field<TextBox>(uc, "AliasTextBox").Text = "Sky";
				AddImage(uc, sea);
				Field<CheckBox>(uc, "StoreInGalleryCheckBox").Checked = false;
			});

			// A fresh dialog lists the gallery. The single panel, its alias and its checked store
			// box show that the first edit persisted sky and not sea.
			Edit(new FillEffect(Color.Red), uc =>
			{
				NFileImageSelector files = Field<NFileImageSelector>(uc, "nFileImageSelector1");
				Assert.Equal(1, files.Panels.Count);
				files.SelectedPanelIndex = 0;
				Assert.Equal(sky, Field<TextBox>(uc, "ImageFileNameTextBox").Text);
				Assert.Equal("Sky", Field<TextBox>(uc, "AliasTextBox").Text);
				Assert.True(Field<CheckBox>(uc, "StoreInGalleryCheckBox").Checked);
			});

			// With its file gone, the stored entry is dropped both from the list and from the
			// gallery that NImageGallery reads back.
			File.Delete(sky);
			Edit(new FillEffect(Color.Red), uc =>
				Assert.Equal(0, Field<NFileImageSelector>(uc, "nFileImageSelector1").Panels.Count));
			Assert.Empty(new NImageGallery());
		}

		[Fact]
		public void ChosenImageBecomesTheFillAndIsDrawnWithItsAspect()
		{
			// A 40x20 image, so its width is twice its height.
			string wide = MakePng("wide.png", 40, 20, Color.Blue);

			// Choosing an image with OK turns the fill into an image fill naming that file.
			FillEffect fill = Edit(new FillEffect(Color.Red), uc => AddImage(uc, wide));
			Assert.Equal(FillEffectType.Image, fill.FEType);
			Assert.Equal(wide, fill.ImageFileName);

			Edit(fill, uc =>
			{
				NFileImageSelector files = Field<NFileImageSelector>(uc, "nFileImageSelector1");
				Rectangle r = ((NBasePanel)files.SelectedPanel).Position;
				using (Bitmap shot = new Bitmap(files.Width, files.Height))
				{
					files.DrawToBitmap(shot, new Rectangle(Point.Empty, files.Size));
					// The centre and a point 4 pixels in from the left at centre height are blue,
					// while a point 6 pixels below the top is not. This fits the 2:1 image being
					// fitted to the panel's width with bands above and below, rather than
					// stretched.
					Point centre = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
					Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(centre.X, centre.Y).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(r.X + 4, centre.Y).ToArgb());
					Assert.NotEqual(Color.Blue.ToArgb(), shot.GetPixel(centre.X, r.Y + 6).ToArgb());
				}
			});
		}

		[Fact]
		public void MissingImageFileDrawsAnEmptyPanel()
		{
			// Points the fill at a file that was never created.
			FillEffect fill = new FillEffect(Color.Red);
			fill.SetImage(Path.Combine(m_Dir, "gone.png"));

			fill = Edit(fill, uc =>
			{
				NFileImageSelector files = Field<NFileImageSelector>(uc, "nFileImageSelector1");
				Rectangle r = ((NBasePanel)files.SelectedPanel).Position;
				using (Bitmap shot = new Bitmap(files.Width, files.Height))
				{
					files.DrawToBitmap(shot, new Rectangle(Point.Empty, files.Size));
					// A pixel near the panel's corner matches its centre, so nothing was drawn
					// inside the panel.
					Assert.Equal(shot.GetPixel(r.X + 4, r.Y + 4), shot.GetPixel(r.X + r.Width / 2, r.Y + r.Height / 2));
				}
			});
			// Closing with OK on a missing image leaves the fill with an empty file name.
			Assert.Equal(string.Empty, fill.ImageFileName);
		}

		[Fact]
		public void ZoomStaysWithinBoundsAndDeleteRemovesTheSelectedImage()
		{
			string sky = MakePng("sky.png", 20, 20, Color.Blue);
			string sea = MakePng("sea.png", 20, 20, Color.Green);

			Edit(new FillEffect(Color.Red), uc =>
			{
				AddImage(uc, sky);
				AddImage(uc, sea);
				NFileImageSelector files = Field<NFileImageSelector>(uc, "nFileImageSelector1");
				ToolBarButton zoomIn = Field<ToolBarButton>(uc, "ZoomInButton");
				ToolBarButton zoomOut = Field<ToolBarButton>(uc, "ZoomOutButton");

				// Zooms in until the button disables. The second panel's width must then equal
				// MaxPanelSize, and the selector's Size must match its GetSize().
				while (zoomIn.Enabled)
					ClickTool(uc, "ZoomInButton");
				Assert.Equal(NScollableImageSelector.MaxPanelSize, ((NBasePanel)files.Panels[1]).Position.Width);
				Assert.Equal(files.GetSize(), files.Size);
				Assert.True(zoomOut.Enabled);
				// Changing the selection does not re-enable zoom in once the maximum is reached.
				files.SelectedPanelIndex = 0;
				Assert.False(zoomIn.Enabled);

				while (zoomOut.Enabled)
					ClickTool(uc, "ZoomOutButton");
				Assert.Equal(NScollableImageSelector.MinPanelSize, ((NBasePanel)files.Panels[1]).Position.Width);
				Assert.True(zoomIn.Enabled);

				// Panel 0 (sky) is selected, so the delete removes it, leaving sea selected and
				// shown.
				ClickTool(uc, "DeleteImageButton");
				Assert.Equal(1, files.Panels.Count);
				Assert.Equal(sea, Field<TextBox>(uc, "ImageFileNameTextBox").Text);
			});

			// The registry gallery keeps only sea, which proves the delete reached storage.
			NImageGallery gallery = new NImageGallery();
			Assert.Equal(sea, ((NImageGalleryItem)Assert.Single(gallery)).FileName);
		}
	}
}
