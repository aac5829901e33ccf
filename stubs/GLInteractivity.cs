// Stand-in for the 3D renderer's interactivity operations (GLCore): the operations hold their
// settings and clone; the device stand-in does not act on them.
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
	}

	[Serializable]
	public abstract class GLDragOperation : GLInteractivityOperation
	{
		public MouseButtons MouseButton { get; set; } = MouseButtons.Left;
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
	}

	[Serializable]
	public class GLCursorChangeInteractivityOperation : GLInteractivityOperation
	{
		public bool ChangeCursor { get; set; } = true;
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
