/*
 * Tests the 3D preview control and background rendering against GLDevice, whose Calls list records
 * one string per draw call. RenderFrame renders a Background's frame for a given client size and
 * returns those strings. The painting test compares the scene's recorded order exactly, splitting
 * it at the switch to 2D, where the frame is drawn. The remaining tests cover mouse forwarding,
 * repaint subscriptions, bevel lines, image frame pieces and which render passes RenderPrimitive
 * draws in.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Xceed.Chart.GLCore;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	public class PreviewSceneTests
	{
		class TestPreview : N3DPreviewUserControl
		{
			/// <summary>
			/// Exposes the protected OnMouseDown so a press can be simulated without real input.
			/// </summary>
			public void Press(MouseEventArgs e)
			{
				OnMouseDown(e);
			}
		}

		static List<string> RenderFrame(Background background, int width, int height)
		{
			GLDevice device = new GLDevice();
			device.ClientSize = new Size(width, height);
			background.RenderFrame(device);
			return device.Calls;
		}

		[Fact]
		public void PaintingRendersTheSceneInOrder()
		{
			using (Form form = new Form())
			{
				TestPreview preview = new TestPreview();
				preview.Dock = DockStyle.Fill;
				form.Controls.Add(preview);
				form.Show();
				// Refresh paints synchronously, so the calls are recorded before they are read.
				preview.Refresh();

				List<string> calls = preview.Calls;
				// The calls before and including the 2D switch are the 3D scene. Everything after
				// it must be the frame alone, followed by the deactivation.
				int n2D = calls.IndexOf("Activate2DRendering");
				Assert.Equal(new[]
				{
					"Background color White",
					"Camera.Activate Perspective (87.5,40,40)",
					"Lights 2",
					"ActivatePolygonRendering",
					"Pyramid.Render (-31.25,0,0) (25,30,25) color Red",
					"Sphere.Render (0,0,0) (30,30,30) color Green",
					"Bar.Render (31.25,0,0) (25,30,25) color Blue",
					"Bar.Render (0,-20,0) (87.5,2.5,40) color White",
					"Bar.Render (0,0,-20) (87.5,40,2.5) color White",
					"DeactivatePolygonRendering",
					"ActivateLineRendering",
					"Pyramid.RenderBorder (-31.25,0,0) (25,30,25) color DarkRed",
					"Bar.RenderBorder (31.25,0,0) (25,30,25) color DarkBlue",
					"Bar.RenderBorder (0,-20,0) (87.5,2.5,40) color DimGray",
					"Bar.RenderBorder (0,0,-20) (87.5,40,2.5) color DimGray",
					"DeactivateLineRendering",
					"Activate2DRendering"
				}, calls.Take(n2D + 1));
				// the default frame: a sunken outer and inner bevel of four lines each
				List<string> frame = RenderFrame(new Background(), preview.ClientSize.Width, preview.ClientSize.Height);
				// Eight lines: two sunken bevels of four lines each.
				Assert.Equal(8, frame.Count);
				Assert.Equal(frame.Concat(new[] { "Deactivate2DRendering" }), calls.Skip(n2D + 1));
			}
		}

		[Fact]
		public void TheBaseSceneDrawsACubeThatFillsItsHeight()
		{
			NPreviewScene scene = new NPreviewScene();
			scene.OnRender();
			// The base scene draws a single 40 cube at the origin.
			Assert.Contains(scene.Calls, c => c.StartsWith("Bar.Render (0,0,0) (40,40,40)"));
		}

		[Fact]
		public void MouseDownReachesTheScenesSubscriber()
		{
			TestPreview preview = new TestPreview();
			MouseEventArgs received = null;
			((NPreviewScene)preview).MouseDown += (sender, e) => received = e;
			preview.Press(new MouseEventArgs(MouseButtons.Left, 1, 5, 6, 0));
			Assert.Equal(new Point(5, 6), received.Location);
		}

		[Fact]
		public void ChangesToTheScenesBackgroundRepaintItAndNotTheOldOnes()
		{
			N3DPreviewUserControl preview = new N3DPreviewUserControl();
			using (Form form = new Form())
			{
				form.Controls.Add(preview);
				form.Show();
				int invalidated = 0;
				preview.Invalidated += (s, e) => invalidated++;
				Background first = preview.Background;
				first.FillEffect.Color = Color.Red;
				first.Frame.FrameProperties.BevelWidth = 3;
				// Each of the two property changes invalidates the control once.
				Assert.Equal(2, invalidated);

				Background second = new Background();
				preview.Background = second;
				invalidated = 0;
				first.FillEffect.Color = Color.Blue;
				first.Frame.FrameProperties.OuterStyle = BevelStyle.Raised;
				// After the background is replaced, changes to the old one cause no repaint and
				// changes to the new one do.
				Assert.Equal(0, invalidated);
				second.FillEffect.Color = Color.Blue;
				second.Frame.FrameProperties.OuterStyle = BevelStyle.Raised;
				Assert.Equal(2, invalidated);
			}
		}

		[Fact]
		public void RaisedFrameDrawsItsBevelLines()
		{
			Background background = new Background();
			// On a 40x30 client, the outer bevel 2 pixels wide gives lines at offsets 0 and 1. The
			// left and top are light, and the bottom and right are dark.
			background.Frame.FrameProperties = new FrameProperties { OuterStyle = BevelStyle.Raised, BevelWidth = 2 };
			Assert.Equal(new[]
			{
				"Line (0,30,0) (0,0,0) color ControlLightLight",
				"Line (40,0,0) (-1,0,0) color ControlLightLight",
				"Line (1,29,0) (1,1,0) color ControlLightLight",
				"Line (39,1,0) (0,1,0) color ControlLightLight",
				"Line (0,30,0) (40,30,0) color ControlDark",
				"Line (40,30,0) (40,0,0) color ControlDark",
				"Line (1,29,0) (39,29,0) color ControlDark",
				"Line (39,29,0) (39,1,0) color ControlDark"
			}, RenderFrame(background, 40, 30));
		}

		[Fact]
		public void ImageFrameDrawsEightPiecesAtCornersAndBetween()
		{
			Background background = new Background();
			background.Frame.ImageFrameName = "Blank";
			// The corners are 16x16, so on 100x80 the right pieces start at x = 84 and the bottom
			// ones at y = 64. The side edges are 80 - 32 = 48 tall and the top and bottom edges
			// are 100 - 32 = 68 wide.
			List<string> calls = RenderFrame(background, 100, 80);
			string[] pieces =
			{
				"LeftTopCorner (0,0,16,16)", "RightTopCorner (84,0,16,16)",
				"LeftBottomCorner (0,64,16,16)", "RightBottomCorner (84,64,16,16)",
				"LeftEdge (0,16,16,48)", "RightEdge (84,16,16,48)",
				"TopEdge (16,0,68,16)", "BottomEdge (16,64,68,16)"
			};
			List<string> expected = new List<string>();
			foreach (string piece in pieces)
			{
				string[] parts = piece.Split(' ');
				// Each piece is drawn twice at z 0, the shadow texture first and then the colour
				// texture.
				expected.Add("Rectangle2D " + parts[1] + " z 0 texture named:BlankShadow" + parts[0]);
				expected.Add("Rectangle2D " + parts[1] + " z 0 texture named:BlankColor" + parts[0]);
			}
			Assert.Equal(expected, calls);
		}

		[Fact]
		public void RenderPrimitiveDrawsPerPass()
		{
			GLDevice device = new GLDevice();
			FillEffect fill = new FillEffect(Color.Red);
			LineProperties line = new LineProperties(1, Color.Blue);
			LineProperties hidden = new LineProperties(0, Color.Blue);

			// The polygon and alpha passes draw the fill once per call, regardless of line width.
			// The line pass draws only the border of the visible line, skipping the width 0 one.
			// The picking pass records nothing.
			foreach (RenderMode rm in new[] { RenderMode.rmPolygons, RenderMode.rmAlpha, RenderMode.rmLines, RenderMode.rmPicking })
			{
				device.Calls.Clear();
				Standard.CommonFunctions.RenderPrimitive(device, rm, device.Bar, fill, line);
				Standard.CommonFunctions.RenderPrimitive(device, rm, device.Bar, fill, hidden);
				string[] expected = rm == RenderMode.rmLines ? new[] { "Bar.RenderBorder (0,0,0) (0,0,0) color Blue" }
					: rm == RenderMode.rmPicking ? new string[0]
					: new[] { "Bar.Render (0,0,0) (0,0,0) color Red", "Bar.Render (0,0,0) (0,0,0) color Red" };
				Assert.Equal(expected, device.Calls);
			}
		}
	}
}
