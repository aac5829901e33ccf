// Stand-in for the 3D renderer's interactivity operations (GLCore): the operations hold their
// settings, clone and compare; the device stand-in does not act on them.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Xceed.Chart.GLCore
{
	[Serializable]
	public abstract class GLInteractivityOperation : ICloneable
	{
		public object Clone()
		{
			return MemberwiseClone();
		}

		public override bool Equals(object obj)
		{
			return obj != null && obj.GetType() == GetType() && Same((GLInteractivityOperation)obj);
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}

		protected virtual bool Same(GLInteractivityOperation other)
		{
			return true;
		}
	}

	[Serializable]
	public abstract class GLDragOperation : GLInteractivityOperation
	{
		public MouseButtons MouseButton { get; set; } = MouseButtons.Left;

		protected override bool Same(GLInteractivityOperation other)
		{
			return ((GLDragOperation)other).MouseButton == MouseButton;
		}
	}

	[Serializable]
	public class GLTrackballDragOperation : GLDragOperation { }

	[Serializable]
	public class GLZoomDragOperation : GLDragOperation { }

	[Serializable]
	public class GLOffsetDragOperation : GLDragOperation { }

	[Serializable]
	public class GLEventInteractivityOperation : GLInteractivityOperation { }

	[Serializable]
	public class GLTooltipInteractivityOperation : GLInteractivityOperation
	{
		public int InitialDelay { get; set; } = 500;

		protected override bool Same(GLInteractivityOperation other)
		{
			return ((GLTooltipInteractivityOperation)other).InitialDelay == InitialDelay;
		}
	}

	[Serializable]
	public class GLCursorChangeInteractivityOperation : GLInteractivityOperation
	{
		public bool ChangeCursor { get; set; } = true;

		protected override bool Same(GLInteractivityOperation other)
		{
			return ((GLCursorChangeInteractivityOperation)other).ChangeCursor == ChangeCursor;
		}
	}

	/// <summary>The operations a device responds to, in order.</summary>
	[Serializable]
	public class GLInteractivityOperationsCollection : CollectionBase
	{
		public int Add(GLInteractivityOperation operation)
		{
			return List.Add(operation);
		}

		public GLInteractivityOperation this[int index]
		{
			get { return (GLInteractivityOperation)List[index]; }
		}
	}
}
