/*
 * Checks FillEffect and the places that draw it. Helpers build one fill of each FillEffectType and
 * a temporary two-colour PNG. Fills are painted both through the grid column style and through
 * NFillEffectButton, so both paths are probed at the same 80 by 40 coordinates. Further tests
 * cover gradient geometry, image fallbacks, transparency, change notifications sent to an
 * IBaseControl, cloning, and what Activate passes to a GLDevice, whose recorded Texture, Material
 * and Calls the asserts read. AnswerDialog answers the modal fill effect dialog from an
 * Application.Idle handler so editor calls can run inside a test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xceed.Chart.GLCore;
using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Tests
{
	public class FillEffectTests
	{
		/// <summary>
		/// Counts the notifications a fill sends to its control; each Update call adds one.
		/// </summary>
		class CountingControl : IBaseControl
		{
			public int Updates;
			public void Update(UpdateHint nUpdateHint) { Updates++; }
			public void SetNeedAlphaPass() { }
		}

		/// <summary>
		/// Compares each ARGB channel within a tolerance, because blends and scaling give near
		/// rather than exact colours.
		/// </summary>
		static void AssertColor(Color expected, Color actual, int tolerance = 4)
		{
			Assert.True(Math.Abs(expected.A - actual.A) <= tolerance && Math.Abs(expected.R - actual.R) <= tolerance
				&& Math.Abs(expected.G - actual.G) <= tolerance && Math.Abs(expected.B - actual.B) <= tolerance,
				"expected " + expected + " got " + actual);
		}

		/// <summary>
		/// Writes an 8 by 4 PNG that is Lime where x &lt; 4 and Blue elsewhere. The random name
		/// keeps runs apart, and the caller deletes the file.
		/// </summary>
		static string TwoColorImage()
		{
			string file = Path.Combine(Path.GetTempPath(), "fe-test-" + Guid.NewGuid() + ".png");
			using (Bitmap bmp = new Bitmap(8, 4))
			{
				for (int x = 0; x < 8; x++)
					for (int y = 0; y < 4; y++)
						bmp.SetPixel(x, y, x < 4 ? Color.Lime : Color.Blue);
				bmp.Save(file);
			}
			return file;
		}

		/// <summary>One of each FillEffectType: red, a blue-white gradient, the image, a black-on-yellow hatch, an advanced gradient.</summary>
		static T[] FiveFills<T>(string imageFile) where T : FillEffect, new()
		{
			// The array order matches the FillEffectType values 0 to 4;
			// SettersReportToTheControlAndSetTheType casts each index to the type it expects.
			T[] fills = { new T(), new T(), new T(), new T(), new T() };
			fills[0].SetSolidColor(Color.Red);
			fills[1].SetGradient(GradientStyle.Horizontal, GradientVariant.Variant1, Color.Blue, Color.White);
			fills[2].SetImage(imageFile);
			// The image fill also gets Red, the colour drawn when its image cannot be loaded.
			fills[2].Color = Color.Red;
			fills[3].SetPattern(PatternType.Horizontal, Color.Black, Color.Yellow);
			fills[4].SetAdvancedGradient(new GLAdvancedGradientDescription(null));
			return fills;
		}

		static Bitmap PaintInGridCell(FillEffect fe)
		{
			Bitmap bmp = new Bitmap(80, 40);
			using (Graphics g = Graphics.FromImage(bmp))
				new DataGridFillEffectColumnStyle().PaintObject(fe, new Rectangle(0, 0, 80, 40), g);
			return bmp;
		}

		/// <summary>The 80x40 draw rectangle of a painted NFillEffectButton (5 pixel margin).</summary>
		static Bitmap PaintInButton(FillEffect fe)
		{
			using (NFillEffectButton button = new NFillEffectButton())
			using (Bitmap shot = new Bitmap(90, 50))
			{
				button.Size = shot.Size;
				button.FillEffect = fe;
				button.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
				// Only the inner 80 by 40 area is cloned, so button pixels line up with the
				// grid-cell bitmap. The clone outlives the disposed screenshot.
				return shot.Clone(new Rectangle(5, 5, 80, 40), shot.PixelFormat);
			}
		}

		[Fact]
		public void ButtonAndGridCellShowTheFiveFillTypes()
		{
			string file = TwoColorImage();
			foreach (Func<FillEffect, Bitmap> paint in new Func<FillEffect, Bitmap>[] { PaintInGridCell, PaintInButton })
			{
				// the button draws a frame over the outermost pixels
				Bitmap[] cells = FiveFills<FillEffect>(file).Select(paint).ToArray();
				AssertColor(Color.Red, cells[0].GetPixel(40, 20));
				// Horizontal Variant1 runs from Blue at the left to White at the right, so the
				// centre is about halfway, near (128, 128, 255).
				AssertColor(Color.Blue, cells[1].GetPixel(1, 20), 8);
				AssertColor(Color.FromArgb(128, 128, 255), cells[1].GetPixel(40, 20), 8);
				AssertColor(Color.White, cells[1].GetPixel(78, 20), 8);
				// Distinct colours down column 4, sorted, must be exactly black and yellow: the
				// hatch alternates the two colours with no blending.
				var column4 = Enumerable.Range(1, 38).Select(y => cells[3].GetPixel(4, y).ToArgb()).Distinct().OrderBy(c => c);
				Assert.Equal(new[] { Color.Black.ToArgb(), Color.Yellow.ToArgb() }, column4);
				// The image is stretched over the cell, so the top-left shows the Lime half and
				// the bottom-right the Blue half.
				AssertColor(Color.Lime, cells[2].GetPixel(1, 1));
				AssertColor(Color.Blue, cells[2].GetPixel(78, 38));
				// radius 0.5 * 80: half way out the white spot is half transparent
				AssertColor(Color.White, cells[4].GetPixel(40, 20), 20);
				AssertColor(Color.FromArgb(128, 128, 128), cells[4].GetPixel(60, 20), 20);
				AssertColor(Color.Black, cells[4].GetPixel(1, 1));
			}
			File.Delete(file);
		}

		[Fact]
		public void GradientStylesAndVariants()
		{
			FillEffect fe = new FillEffect();
			// A single fill is reused and reset on each call. A 41-pixel side puts the exact
			// centre at 20.
			Func<GradientStyle, GradientVariant, Bitmap> render = (style, variant) =>
			{
				fe.SetGradient(style, variant, Color.Red, Color.Blue);
				return fe.RenderToBitmap(new Size(41, 41));
			};
			Color red = Color.Red, blue = Color.Blue;

			// Variant2 reverses Vertical, so the top row shows the end colour, blue.
			AssertColor(blue, render(GradientStyle.Vertical, GradientVariant.Variant2).GetPixel(20, 0), 8);
			// Variant3 runs red, then blue at the centre, then red again.
			Bitmap v3 = render(GradientStyle.Horizontal, GradientVariant.Variant3);
			AssertColor(red, v3.GetPixel(0, 20), 24);
			AssertColor(blue, v3.GetPixel(20, 20), 24);
			AssertColor(red, v3.GetPixel(40, 20), 24);
			AssertColor(red, render(GradientStyle.DiagonalUp, GradientVariant.Variant1).GetPixel(0, 40), 24);
			foreach (GradientVariant variant in new[] { GradientVariant.Variant3, GradientVariant.Variant4 })
			{
				Bitmap up = render(GradientStyle.DiagonalUp, variant);
				// Variant3 and Variant4 mirror each other: red ends around a blue middle, or the
				// reverse.
				Color ends = variant == GradientVariant.Variant3 ? red : blue, middle = variant == GradientVariant.Variant3 ? blue : red;
				AssertColor(ends, up.GetPixel(0, 40), 24);
				AssertColor(middle, up.GetPixel(20, 20), 24);
				AssertColor(ends, up.GetPixel(40, 0), 24);
			}
			AssertColor(red, render(GradientStyle.FromCorner, GradientVariant.Variant2).GetPixel(40, 0), 24);
			AssertColor(blue, render(GradientStyle.FromCenter, GradientVariant.Variant2).GetPixel(20, 20), 24);

			// every selector panel of a style must differ from the others
			foreach (GradientStyle style in Enum.GetValues(typeof(GradientStyle)))
			{
				// FromCenter has two variants, every other style four, and each pair of renders
				// must differ.
				int count = style == GradientStyle.FromCenter ? 2 : 4;
				var images = Enumerable.Range(0, count).Select(i => render(style, (GradientVariant)i)).ToArray();
				for (int i = 0; i < count; i++)
					for (int j = i + 1; j < count; j++)
						Assert.True(Differ(images[i], images[j]), style + " " + i + " " + j);
			}
		}

		/// <summary>
		/// Samples every fourth pixel of a, so b must be at least as large as a.
		/// </summary>
		static bool Differ(Bitmap a, Bitmap b)
		{
			for (int x = 0; x < a.Width; x += 4)
				for (int y = 0; y < a.Height; y += 4)
					if (a.GetPixel(x, y) != b.GetPixel(x, y))
						return true;
			return false;
		}

		[Fact]
		public void MissingOrBadImageAndZeroSizeDrawTheColor()
		{
			string bad = Path.GetTempFileName();
			File.WriteAllText(bad, "not an image");
			// Three unusable sources: a text file, a path that doesn't exist, and an empty name.
			// Each one draws the fill's green.
			foreach (string file in new string[] { bad, "/nonexistent/none.png", "" })
			{
				FillEffect fe = new FillEffect(Color.Green);
				fe.SetImage(file);
				AssertColor(Color.Green, fe.RenderToBitmap(new Size(4, 4)).GetPixel(1, 1));
			}
			File.Delete(bad);

			// one-pixel PNGs: a red dot fills the whole bitmap, a 1 x 8 strip stretches across it
			string png = Path.Combine(Path.GetTempPath(), "fe-test-" + Guid.NewGuid() + ".png");
			// SetImage is called once and the file is rewritten before each render, so the test
			// expects the drawing to follow the file's current contents.
			FillEffect one = new FillEffect(Color.Green);
			one.SetImage(png);
			foreach (int height in new[] { 1, 8 })
			{
				using (Bitmap strip = new Bitmap(1, height))
				{
					for (int y = 0; y < height; y++)
						strip.SetPixel(0, y, y < 4 ? Color.Red : Color.Blue);
					strip.Save(png);
				}
				Bitmap drawn = one.RenderToBitmap(new Size(8, 16));
				AssertColor(Color.Red, drawn.GetPixel(7, 0));
				// A 1 by 1 red dot stretches to fill the whole 8 by 16 bitmap. In the 1 by 8 strip
				// the top four pixels are red and the rest blue, so the bottom-left comes out
				// blue.
				AssertColor(height == 1 ? Color.Red : Color.Blue, drawn.GetPixel(0, 15));
			}
			File.Delete(png);

			Bitmap empty = new FillEffect(Color.Red).RenderToBitmap(new Size(0, 0));
			// A zero size still yields a 1 by 1 bitmap instead of failing.
			Assert.Equal(new Size(1, 1), empty.Size);
		}

		[Fact]
		public void TransparencyPercentReadsBackAndShowsInTheBitmap()
		{
			FillEffect fe = new FillEffect(Color.Blue);
			for (int p = 0; p <= 100; p++)
			{
				fe.SetTransparencyPercent(p);
				// the read-back of NFillEffectUC_Load
				Assert.Equal(p, (int)((float)(255 - fe.Color.A) * 100.0f / (float)255));
				// The begin and end colours carry the same alpha as Color.
				Assert.Equal(fe.Color.A, fe.BeginColor.A);
				Assert.Equal(fe.Color.A, fe.EndColor.A);
			}
			// the scroll bar's own maximum reaches past 100
			fe.SetTransparencyPercent(101);
			// 101 percent gives alpha 0 rather than overflowing.
			Assert.Equal(0, fe.Color.A);
			fe.SetTransparencyPercent(30);
			AssertColor(Color.FromArgb(178, Color.Blue), fe.RenderToBitmap(new Size(2, 2)).GetPixel(0, 0), 1);
		}

		[Fact]
		public void SettersReportToTheControlAndSetTheType()
		{
			CountingControl ctrl = new CountingControl();
			FillEffect[] fills = FiveFills<FillEffect>("a.png");
			for (int i = 0; i < fills.Length; i++)
			{
				Assert.Equal((FillEffectType)i, fills[i].FEType);
				fills[i].SetControl(ctrl);
				fills[i].SetTransparencyPercent(10);
				fills[i].PatternType = PatternType.Weave;
			}
			// Five fills with two setter calls each give 10, so SetControl itself sends no update.
			Assert.Equal(10, ctrl.Updates);
			// a background fill drops its cached background and reports too
			BackgroundFillEffect background = new BackgroundFillEffect();
			background.SetControl(ctrl);
			background.Color = Color.Red;
			Assert.Equal(11, ctrl.Updates);

			// Pattern names are the enum names split into words, keeping leading zeros.
			Assert.Equal("Dark Downward Diagonal", FillEffect.GetPatternName(PatternType.DarkDownwardDiagonal));
			Assert.Equal("Percent 05", FillEffect.GetPatternName(PatternType.Percent05));
		}

		[Fact]
		public void CloneIsIndependentButSharesTheMaterial()
		{
			FillEffect fe = new FillEffect();
			CountingControl ctrl = new CountingControl();
			fe.SetControl(ctrl);
			// The clone gets its own gradient points, texture mapper and colour, but shares the
			// material object, and cloning sends no update.
			FillEffect copy = (FillEffect)fe.Clone();
			copy.AdvancedGradientDescription.Points[0].Color = Color.Red;
			copy.TextureMapper.TextureMapLayout = MapLayout.Tile;
			copy.SetSolidColor(Color.Red);
			Assert.Equal(Color.White, fe.AdvancedGradientDescription.Points[0].Color);
			Assert.Equal(MapLayout.Stretch, fe.TextureMapper.TextureMapLayout);
			Assert.Equal(Color.White, fe.Color);
			Assert.Same(fe.m_Material, copy.m_Material);
			Assert.Equal(0, ctrl.Updates);
			Assert.IsType<BackgroundFillEffect>(new BackgroundFillEffect().Clone());
		}

		[Fact]
		public void ActivateHandsTheMatchingFillToTheDevice()
		{
			// The device records the material, texture, texture mapper and the calls it receives,
			// for the asserts to read.
			GLDevice device = new GLDevice();
			string file = TwoColorImage();
			FillEffect[] fills = FiveFills<FillEffect>(file);
			BackgroundFillEffect[] backgrounds = FiveFills<BackgroundFillEffect>(file);
			// The solid fill sets no texture, and every other texture name begins with its kind.
			string[] textures = { "none", "gradient:", "image:", "pattern:", "advancedgradient:" };
			string[] expected = { "Background color Red", "Background gradient Horizontal Variant1 Blue White",
				"Background texture image:", "Background texture pattern:", "Background texture advancedgradient:" };
			for (int i = 0; i < fills.Length; i++)
			{
				fills[i].Activate(device);
				Assert.Same(fills[i].m_Material, device.Material);
				Assert.StartsWith(textures[i], device.Texture == null ? "none" : device.Texture.Name);
				// Only the solid fill sends no TextureMapper; each other fill sends its own.
				Assert.Same(i == 0 ? null : fills[i].TextureMapper, device.TextureMapper);
				device.Calls.Clear();
				backgrounds[i].Activate(device);
				// A background fill makes exactly one device call: a colour, a gradient, or a
				// texture whose name begins with the fill's kind.
				Assert.StartsWith(expected[i], device.Calls.Single());
			}

			// a missing image, or a file that is not one, falls back to the colour; the change drops the cached background
			File.WriteAllText(file, "not an image");
			foreach (bool missing in new[] { false, true })
			{
				if (missing)
					File.Delete(file);
				fills[2].Activate(device);
				Assert.Null(device.Texture);
				Assert.Equal(Color.Red, device.Color);
				// Setting the file name again counts as the change that drops the cached
				// background, so the next Activate falls back to Red.
				backgrounds[2].ImageFileName = file;
				device.Calls.Clear();
				backgrounds[2].Activate(device);
				Assert.Equal("Background color Red", device.Calls.Single());
			}
		}

		/// <summary>Runs show; when the fill effect dialog opens, picks the Pattern tab and clicks OK or Cancel.</summary>
		static T AnswerDialog<T>(bool ok, Func<T> show)
		{
			// Idle is raised on every UI thread under Mono: answer only our own dialog
			Thread thread = Thread.CurrentThread;
			EventHandler idle = null;
			idle = (sender, e) =>
			{
				// The thread test comes first, so handlers raised on other threads never touch
				// OpenForms.
				NFillEffectDialog dialog = Thread.CurrentThread != thread ? null :
					Application.OpenForms.OfType<NFillEffectDialog>().ToArray().FirstOrDefault(f => f.Visible && !f.InvokeRequired);
				if (dialog == null)
					return;
				Application.Idle -= idle;
				BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				// The user control is reached through private fields, and the Pattern tab is
				// chosen so that OK visibly changes the fill's type.
				object uc = typeof(NFillEffectDialog).GetField("m_FillEffectUC", flags).GetValue(dialog);
				((TabControl)typeof(NFillEffectUC).GetField("fillEffectType", flags).GetValue(uc)).SelectedIndex = (int)FillEffectType.Pattern;
				(ok ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
			};
			Application.Idle += idle;
			return show();
		}

		[Fact]
		public void EditorsChangeTheFillOnOKOnly()
		{
			foreach (bool ok in new bool[] { true, false })
			{
				FillEffect fe = new FillEffect(Color.Blue);
				fe.SetTransparencyPercent(30);
				Color color = fe.Color;
				// ShowEditor returns true only on OK. The type becomes Pattern only then, and the
				// colour with its alpha is kept either way.
				Assert.Equal(ok, AnswerDialog(ok, () => fe.ShowEditor(FormStartPosition.CenterScreen, Point.Empty)));
				Assert.Equal(ok ? FillEffectType.Pattern : FillEffectType.Color, fe.FEType);
				Assert.Equal(color, fe.Color);

				BackgroundFillEffect background = new BackgroundFillEffect();
				// The type editor never changes the fill passed in. OK returns a separate
				// BackgroundFillEffect set to Pattern, while Cancel returns the same instance.
				object result = AnswerDialog(ok, () => new NBackgroundFillEffectTypeEditor().EditValue(null, null, background));
				Assert.Equal(FillEffectType.Color, background.FEType);
				if (ok)
					Assert.Equal(FillEffectType.Pattern, Assert.IsType<BackgroundFillEffect>(result).FEType);
				else
					Assert.Same(background, result);
			}
		}
	}
}
