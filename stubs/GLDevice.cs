// Stand-in for the 3D renderer's device (GLCore): no OpenGL and no rasterizing. It keeps, in
// order, what it is asked to draw (Calls), and the state last set, so callers can read it back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.GLCore
{
	public enum RenderMode { rmPolygons, rmAlpha, rmLines, rmPicking }

	public enum GLProjectionType { Orthographic, Perspective }

	public interface ISceneDimensionsCallback
	{
		GLVector GetSceneDimensions();
		GLVector GetSceneOffset();
		Size GetScene2DXMargin();
		Size GetScene2DYMargin();
	}

	public interface IFormControlCallback
	{
		bool RequiresMouseDown();
		bool RequiresMouseMove();
		bool RequiresMouseUp();
		bool RequiresMouseWheel();
		bool RequiresMouseHover();
		bool RequiresMouseEnter();
		bool RequiresMouseLeave();
		void OnMouseDownFCC(MouseEventArgs e);
		void OnMouseMoveFCC(MouseEventArgs e);
		void OnMouseUpFCC(MouseEventArgs e);
		void OnMouseWheelFCC(MouseEventArgs e);
		void OnMouseEnterFCC(EventArgs e);
		void OnMouseHoverFCC(EventArgs e);
		void OnMouseLeaveFCC(EventArgs e);
		void OnViewChange();
		void OnRenderToBitmapChanged();
		GLCamera GetCamera();
	}

	[Serializable]
	public struct GLVector
	{
		public float x, y, z;

		public GLVector(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public void SetXYZ(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0},{1},{2})", x, y, z);
		}
	}

	/// <summary>A shape the device draws around Center with the size Dimensions.</summary>
	public class GLPrimitive
	{
		public GLVector Center;
		public GLVector Dimensions;
		public int RenderCount;
		public int RenderBorderCount;
		protected readonly GLDevice m_Device;
		readonly string m_Name;

		public GLPrimitive(GLDevice device, string name)
		{
			m_Device = device;
			m_Name = name;
		}

		public void Render()
		{
			RenderCount++;
			m_Device.Record(m_Name + ".Render " + Center + " " + Dimensions + " color " + m_Device.Color.Name);
		}

		public void RenderBorder()
		{
			RenderBorderCount++;
			m_Device.Record(m_Name + ".RenderBorder " + Center + " " + Dimensions + " color " + m_Device.Color.Name);
		}
	}

	public class GLLine
	{
		public GLVector v1;
		public GLVector v2;
		readonly GLDevice m_Device;

		public GLLine(GLDevice device)
		{
			m_Device = device;
		}

		public void RenderBorderSinglePass()
		{
			m_Device.Record("Line " + v1 + " " + v2 + " color " + m_Device.Color.Name);
		}
	}

	public class GLRectangle2D
	{
		readonly GLDevice m_Device;

		public GLRectangle2D(GLDevice device)
		{
			m_Device = device;
		}

		public void Render(RectangleF rc, float z)
		{
			m_Device.Record(string.Format(System.Globalization.CultureInfo.InvariantCulture,
				"Rectangle2D ({0},{1},{2},{3}) z {4} texture {5}", rc.X, rc.Y, rc.Width, rc.Height, z,
				m_Device.Texture == null ? "none" : m_Device.Texture.Name));
		}
	}

	public class GLCamera
	{
		public GLProjectionType Projection = GLProjectionType.Perspective;
		public float PerspectiveAngle = 45f;
		public bool UseJittering = true;
		public bool UseViewportMargins = true;
		/// <summary>The device the camera reports its activation to (may be null).</summary>
		public GLDevice Device;
		/// <summary>The scene dimensions read at the last Activate.</summary>
		public GLVector SceneDimensions;
		ISceneDimensionsCallback m_Callback;

		public void SetSceneDimensionsCallback(ISceneDimensionsCallback callback)
		{
			m_Callback = callback;
		}

		public void Activate()
		{
			if (m_Callback != null)
				SceneDimensions = m_Callback.GetSceneDimensions();
			if (Device != null)
				Device.Record("Camera.Activate " + Projection + " " + SceneDimensions);
		}
	}

	/// <summary>
	/// The device: a user control that renders its scene (OnRender) whenever it paints, and hands
	/// mouse events to its FormControlCallback when the callback asks for them.
	/// </summary>
	public class GLDevice : UserControl
	{
		/// <summary>Everything the device was asked to draw or set, in order.</summary>
		public readonly List<string> Calls = new List<string>();

		public readonly GLLine Line;
		public readonly GLRectangle2D Rectangle2D;
		public readonly GLPrimitive Bar;
		public readonly GLPrimitive Sphere;
		public readonly GLPrimitive Pyramid;
		public readonly GLTextureCollection TextureCollection = new GLTextureCollection();

		public int JitteringSteps;
		public float JitteringDeviation;
		public bool EnableJittering;
		public bool EnableAntialiasing;
		public IFormControlCallback FormControlCallback;

		// the state last set
		public Color Color;
		public float LineWidth = 1;
		public int LinePattern = -1;
		public int LineFactor = 1;
		public float PolygonOffset;
		public GLMaterial Material;
		public GLTexture Texture;
		public GLTextureMapper TextureMapper;
		public readonly List<KeyValuePair<Color, GLVector>> Lights = new List<KeyValuePair<Color, GLVector>>();

		public GLDevice()
		{
			Line = new GLLine(this);
			Rectangle2D = new GLRectangle2D(this);
			Bar = new GLPrimitive(this, "Bar");
			Sphere = new GLPrimitive(this, "Sphere");
			Pyramid = new GLPrimitive(this, "Pyramid");
		}

		public void Record(string call)
		{
			Calls.Add(call);
		}

		/// <summary>Renders the scene; derived devices draw here.</summary>
		public virtual void OnRender()
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Calls.Clear();
			OnRender();
		}

		public void FlushArrays()
		{
		}

		public void SetLinePropertiesNF(float width, int pattern, int factor)
		{
			LineWidth = width;
			LinePattern = pattern;
			LineFactor = factor;
		}

		public void SetColorNF(ref Color color)
		{
			Color = color;
		}

		public void SetPolygonOffset(float offset)
		{
			PolygonOffset = offset;
		}

		public void SetMaterial(GLMaterial material)
		{
			Material = material;
		}

		public void SetTexture(GLTexture texture, GLTextureMapper mapper)
		{
			Texture = texture;
			TextureMapper = mapper;
		}

		public void SetLights(IEnumerable<KeyValuePair<Color, GLVector>> lights)
		{
			Lights.Clear();
			Lights.AddRange(lights);
			Record("Lights " + Lights.Count);
		}

		public void ActivatePolygonRendering() { Record("ActivatePolygonRendering"); }
		public void DeactivatePolygonRendering() { Record("DeactivatePolygonRendering"); }
		public void ActivateLineRendering() { Record("ActivateLineRendering"); }
		public void DeactivateLineRendering() { Record("DeactivateLineRendering"); }
		public void Activate2DRendering() { Record("Activate2DRendering"); }
		public void Deactivate2DRendering() { Record("Deactivate2DRendering"); }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (FormControlCallback != null && FormControlCallback.RequiresMouseDown())
				FormControlCallback.OnMouseDownFCC(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (FormControlCallback != null && FormControlCallback.RequiresMouseMove())
				FormControlCallback.OnMouseMoveFCC(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (FormControlCallback != null && FormControlCallback.RequiresMouseUp())
				FormControlCallback.OnMouseUpFCC(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (FormControlCallback != null && FormControlCallback.RequiresMouseWheel())
				FormControlCallback.OnMouseWheelFCC(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (FormControlCallback != null && FormControlCallback.RequiresMouseEnter())
				FormControlCallback.OnMouseEnterFCC(e);
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			if (FormControlCallback != null && FormControlCallback.RequiresMouseHover())
				FormControlCallback.OnMouseHoverFCC(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (FormControlCallback != null && FormControlCallback.RequiresMouseLeave())
				FormControlCallback.OnMouseLeaveFCC(e);
		}
	}
}
