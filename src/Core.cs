using System.Collections.Generic;
using System.Drawing;
using Xceed.Chart.GLCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	public enum LightScheme
	{
		Default,
		NorthernLights
	}

	public enum ProjectionType
	{
		Orthogonal,
		Perspective
	}

	/// <summary>
	/// The lights of a scene; Activate hands them to the device that was set.
	/// </summary>
	public class LightModel
	{
		private GLDevice m_Device;
		private readonly List<KeyValuePair<Color, GLVector>> m_Lights = new List<KeyValuePair<Color, GLVector>>();

		public void SetDevice(GLDevice device)
		{
			m_Device = device;
		}

		public void UpdateBackpointers(IRebindableParent parent)
		{
			if (parent != null && parent.CanConvertTo(typeof(GLDevice)))
				m_Device = (GLDevice)parent.ConvertTo(typeof(GLDevice));
		}

		/// <summary>
		/// Replaces the lights by those of the scheme: a light is a color and a position.
		/// </summary>
		public void SetPredefinedScheme(LightScheme scheme)
		{
			m_Lights.Clear();
			switch (scheme)
			{
				case LightScheme.NorthernLights:
					m_Lights.Add(new KeyValuePair<Color, GLVector>(Color.FromArgb(190, 210, 255), new GLVector(-50, 50, 50)));
					m_Lights.Add(new KeyValuePair<Color, GLVector>(Color.FromArgb(120, 255, 170), new GLVector(50, 50, -50)));
					break;
				default:
					m_Lights.Add(new KeyValuePair<Color, GLVector>(Color.White, new GLVector(0, 0, 100)));
					break;
			}
		}

		public void Activate()
		{
			if (m_Device != null)
				m_Device.SetLights(m_Lights);
		}
	}

	/// <summary>
	/// How the scene is looked at; its camera follows the projection and angle.
	/// </summary>
	public class Chart3DView
	{
		private readonly GLCamera m_Camera = new GLCamera();

		public ProjectionType Projection = ProjectionType.Orthogonal;
		public float PerspectiveAngle = 45f;

		public GLCamera Camera
		{
			get
			{
				m_Camera.Projection = Projection == ProjectionType.Perspective ? GLProjectionType.Perspective : GLProjectionType.Orthographic;
				m_Camera.PerspectiveAngle = PerspectiveAngle;
				return m_Camera;
			}
		}

		public void UpdateBackpointers(IRebindableParent parent)
		{
			if (parent != null && parent.CanConvertTo(typeof(GLDevice)))
				m_Camera.Device = (GLDevice)parent.ConvertTo(typeof(GLDevice));
		}
	}
}
