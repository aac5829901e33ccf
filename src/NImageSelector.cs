using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	internal enum LayoutStrategy { lsHorizontalOverflow, lsHorizontalMaxCol }

	internal enum PanelState { psNormal }

	internal enum ExBorderStyles { sbsRaisedInner = 4 }

	// SKELETON: issue 4 fills this in.
	internal class NBasePanel : ICloneable
	{
		public int DistanceFromBorder;
		public PanelState PanelState;
		public Rectangle Position;
		public virtual object Clone() { return MemberwiseClone(); }
	}

	internal class NColorPanel : NBasePanel
	{
		public NColorPanel(NImageSelector owner, Color color, int borderStyle) { }
	}

	internal class NImageSelector : Control
	{
		protected ArrayList m_arrPanels = new ArrayList();
		protected bool m_bAcceptDeleteButton;

		public NImageSelector() { }
		protected NImageSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy) { }

		public event EventHandler SelectedItemChanged;
		public ArrayList Panels { get { return m_arrPanels; } }
		public NBasePanel SelectedPanel { get; set; }
		public int SelectedPanelIndex { get; set; }
		public Size PanelSize { get; set; }
		public Size PanelDistance { get; set; }
		public LayoutStrategy LayoutStrategy { get; set; }
		public int MaxColCount { get; set; }
		public int MaxRowCount { get; set; }
		public bool AcceptDeleteButton { get { return m_bAcceptDeleteButton; } set { m_bAcceptDeleteButton = value; } }
		public bool AcceptEnterKey { get; set; }
		public bool AllowMultipleSelection { get; set; }
		public bool LockInvalidate { get; set; }
		public bool RespondToKeyboardEvents { get; set; }
		public bool RespondToMouseEvents { get; set; }
		public void AddPanel(NBasePanel panel) { throw new NotImplementedException(); }
		public void DeletePanel(int index) { throw new NotImplementedException(); }
		public void RearrangePanels() { throw new NotImplementedException(); }
		public Size GetSize() { throw new NotImplementedException(); }
		public void SmartInvalidate() { throw new NotImplementedException(); }
	}

	internal class NColorImageSelector : NImageSelector
	{
		public Color SelectedColor { get; set; }
	}

	internal class NGradientImageSelector : NImageSelector
	{
		public Color BeginColor { get; set; }
		public Color EndColor { get; set; }
		public GradientStyle GradientStyle { get; set; }
	}

	internal class NPatternImageSelector : NImageSelector
	{
		public Color BeginColor { get; set; }
		public Color EndColor { get; set; }
	}
}
