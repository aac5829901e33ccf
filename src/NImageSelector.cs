using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	internal enum LayoutStrategy { lsHorizontalOverflow, lsHorizontalMaxCol }

	internal enum PanelState { psNormal, psSelected }

	/// <summary>
	/// Panel border styles; the values are those of Border3DStyle (0 = no border).
	/// </summary>
	internal enum ExBorderStyles { sbsRaisedInner = 4 }

	/// <summary>
	/// One cell of an NImageSelector. The selector draws the frame (border style, or the highlighted
	/// sunken frame when selected) and then calls Draw, which paints the content into ContentRectangle.
	/// </summary>
	internal class NBasePanel : ICloneable
	{
		protected NImageSelector m_Owner;
		protected int m_nBorderStyle;
		public int DistanceFromBorder = 3;
		public PanelState PanelState;
		public Rectangle Position;

		protected NBasePanel(NImageSelector owner, int borderStyle)
		{
			m_Owner = owner;
			m_nBorderStyle = borderStyle;
		}

		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Position less DistanceFromBorder on each side.
		/// </summary>
		protected Rectangle ContentRectangle
		{
			get { return Rectangle.Inflate(Position, -DistanceFromBorder, -DistanceFromBorder); }
		}

		/// <summary>
		/// Paints the panel's content into ContentRectangle; a plain panel shows the control colour.
		/// </summary>
		public virtual void Draw(Graphics g)
		{
			g.FillRectangle(SystemBrushes.Control, ContentRectangle);
		}

		internal void DrawFrame(Graphics g)
		{
			if (PanelState == PanelState.psSelected)
			{
				g.FillRectangle(SystemBrushes.Highlight, Position);
				ControlPaint.DrawBorder3D(g, Position, Border3DStyle.Sunken);
				g.FillRectangle(SystemBrushes.Control, ContentRectangle);
			}
			else if (m_nBorderStyle != 0)
				ControlPaint.DrawBorder3D(g, Position, (Border3DStyle)m_nBorderStyle);
		}

		/// <summary>
		/// Draws the fill effect's preview bitmap over ContentRectangle.
		/// </summary>
		protected void DrawFillEffect(Graphics g, FillEffect fillEffect)
		{
			Rectangle r = ContentRectangle;
			using (Bitmap bitmap = fillEffect.RenderToBitmap(r.Size))
				g.DrawImage(bitmap, r);
		}
	}

	internal class NColorPanel : NBasePanel
	{
		public Color Color;

		public NColorPanel(NImageSelector owner, Color color, int borderStyle) : base(owner, borderStyle)
		{
			Color = color;
		}

		public override void Draw(Graphics g)
		{
			using (SolidBrush brush = new SolidBrush(Color))
				g.FillRectangle(brush, ContentRectangle);
		}
	}

	/// <summary>
	/// A grid of panels, one of which can be selected with the mouse or the arrow keys.
	/// </summary>
	internal class NImageSelector : Control
	{
		protected ArrayList m_arrPanels = new ArrayList();
		protected bool m_bAcceptDeleteButton;
		NBasePanel m_SelectedPanel;

		public NImageSelector() : this(new Size(40, 40), new Size(2, 2), LayoutStrategy.lsHorizontalOverflow)
		{
		}

		protected NImageSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy)
		{
			PanelSize = panelSize;
			PanelDistance = panelDistance;
			LayoutStrategy = layoutStrategy;
			MaxColCount = 8;
			RespondToKeyboardEvents = true;
			RespondToMouseEvents = true;
			DoubleBuffered = true;
			SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
		}

		public event EventHandler SelectedItemChanged;
		public ArrayList Panels { get { return m_arrPanels; } }
		public Size PanelSize { get; set; }
		public Size PanelDistance { get; set; }
		public LayoutStrategy LayoutStrategy { get; set; }
		public int MaxColCount { get; set; }
		public int MaxRowCount { get; set; }
		public bool AcceptDeleteButton { get { return m_bAcceptDeleteButton; } set { m_bAcceptDeleteButton = value; } }
		public bool AcceptEnterKey { get; set; }
		public bool AllowMultipleSelection { get; set; }
		/// <summary>
		/// While true, SmartInvalidate does not repaint.
		/// </summary>
		public bool LockInvalidate { get; set; }
		public bool RespondToKeyboardEvents { get; set; }
		public bool RespondToMouseEvents { get; set; }

		/// <summary>
		/// The selected panel, or null. A panel no longer in Panels counts as none.
		/// </summary>
		public NBasePanel SelectedPanel
		{
			get { return m_arrPanels.Contains(m_SelectedPanel) ? m_SelectedPanel : null; }
			set { SelectedPanelIndex = m_arrPanels.IndexOf(value); }
		}

		/// <summary>
		/// Index of the selected panel, -1 for none (also when set out of range). A change raises
		/// SelectedItemChanged.
		/// </summary>
		public int SelectedPanelIndex
		{
			get { return m_arrPanels.IndexOf(SelectedPanel); }
			set
			{
				if (value == SelectedPanelIndex)
					return;
				SelectPanel(value);
				OnSelectedItemChanged();
			}
		}

		/// <summary>
		/// Selects the panel at index (none when out of range) without raising SelectedItemChanged.
		/// </summary>
		protected void SelectPanel(int index)
		{
			if (m_SelectedPanel != null)
				m_SelectedPanel.PanelState = PanelState.psNormal;
			m_SelectedPanel = (index >= 0 && index < m_arrPanels.Count) ? (NBasePanel)m_arrPanels[index] : null;
			if (m_SelectedPanel != null)
				m_SelectedPanel.PanelState = PanelState.psSelected;
			SmartInvalidate();
		}

		protected void OnSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Appends the panel and lays the grid out again; the selection does not change.
		/// </summary>
		public void AddPanel(NBasePanel panel)
		{
			m_arrPanels.Add(panel);
			RearrangePanels();
			SmartInvalidate();
		}

		/// <summary>
		/// Removes the panel. Deleting the selected panel selects the one that takes its place (or
		/// the new last one); SelectedItemChanged is raised.
		/// </summary>
		public void DeletePanel(int index)
		{
			int selected = SelectedPanelIndex;
			m_arrPanels.RemoveAt(index);
			if (selected == index)
				SelectPanel(Math.Min(index, m_arrPanels.Count - 1));
			RearrangePanels();
			SmartInvalidate();
			OnSelectedItemChanged();
		}

		int GetColCount()
		{
			if (LayoutStrategy == LayoutStrategy.lsHorizontalMaxCol)
				return MaxColCount;
			return Math.Max(1, (ClientSize.Width - PanelDistance.Width) / (PanelSize.Width + PanelDistance.Width));
		}

		/// <summary>
		/// Places the panels row by row, PanelDistance apart and from the edges.
		/// </summary>
		public void RearrangePanels()
		{
			int cols = GetColCount();
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				panel.Position = new Rectangle(
					PanelDistance.Width + (i % cols) * (PanelSize.Width + PanelDistance.Width),
					PanelDistance.Height + (i / cols) * (PanelSize.Height + PanelDistance.Height),
					PanelSize.Width, PanelSize.Height);
			}
		}

		/// <summary>
		/// The size the laid-out grid needs.
		/// </summary>
		public Size GetSize()
		{
			int cols = GetColCount();
			int rows = (m_arrPanels.Count + cols - 1) / cols;
			return new Size(PanelDistance.Width + cols * (PanelSize.Width + PanelDistance.Width),
				PanelDistance.Height + rows * (PanelSize.Height + PanelDistance.Height));
		}

		/// <summary>
		/// Repaints the control unless LockInvalidate is set.
		/// </summary>
		public void SmartInvalidate()
		{
			if (!LockInvalidate)
				Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (NBasePanel panel in m_arrPanels)
			{
				if (!e.ClipRectangle.IntersectsWith(panel.Position))
					continue;
				panel.DrawFrame(e.Graphics);
				panel.Draw(e.Graphics);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!RespondToMouseEvents)
				return;
			Focus();
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				if (((NBasePanel)m_arrPanels[i]).Position.Contains(e.X, e.Y))
					SelectedPanelIndex = i;
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return RespondToKeyboardEvents;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!RespondToKeyboardEvents || m_arrPanels.Count == 0)
				return;
			int index = SelectedPanelIndex;
			switch (e.KeyCode)
			{
				case Keys.Left: index--; break;
				case Keys.Right: index++; break;
				case Keys.Up: index -= GetColCount(); break;
				case Keys.Down: index += GetColCount(); break;
				case Keys.Delete:
					if (m_bAcceptDeleteButton && index != -1)
						DeletePanel(index);
					return;
				default:
					return;
			}
			if (index >= 0 && index < m_arrPanels.Count)
				SelectedPanelIndex = index;
		}
	}

	/// <summary>
	/// A palette of standard colours, 8 per row.
	/// </summary>
	internal class NColorImageSelector : NImageSelector
	{
		static readonly int[] s_Palette = new int[]
		{
			0x000000, 0x993300, 0x333300, 0x003300, 0x003366, 0x000080, 0x333399, 0x333333,
			0x800000, 0xFF6600, 0x808000, 0x008000, 0x008080, 0x0000FF, 0x666699, 0x808080,
			0xFF0000, 0xFF9900, 0x99CC00, 0x339966, 0x33CCCC, 0x3366FF, 0x800080, 0x969696,
			0xFF00FF, 0xFFCC00, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x00CCFF, 0x993366, 0xC0C0C0,
			0xFF99CC, 0xFFCC99, 0xFFFF99, 0xCCFFCC, 0xCCFFFF, 0x99CCFF, 0xCC99FF, 0xFFFFFF
		};
		Color m_SelectedColor = Color.Black;

		public NColorImageSelector()
		{
			foreach (int rgb in s_Palette)
				m_arrPanels.Add(new NColorPanel(this, Color.FromArgb(255, Color.FromArgb(rgb)), (int)ExBorderStyles.sbsRaisedInner));
			RearrangePanels();
		}

		/// <summary>
		/// The selected panel's colour, else the colour last set. Setting selects the palette
		/// panel of that colour, or none when the palette lacks it.
		/// </summary>
		public Color SelectedColor
		{
			get
			{
				NColorPanel panel = (NColorPanel)SelectedPanel;
				return panel != null ? panel.Color : m_SelectedColor;
			}
			set
			{
				m_SelectedColor = value;
				int index = -1;
				for (int i = 0; i < m_arrPanels.Count && index == -1; i++)
				{
					if (((NColorPanel)m_arrPanels[i]).Color.ToArgb() == value.ToArgb())
						index = i;
				}
				SelectedPanelIndex = index;
			}
		}
	}

	/// <summary>
	/// One panel per GradientVariant of GradientStyle (two for FromCenter), from BeginColor to EndColor.
	/// </summary>
	internal class NGradientImageSelector : NImageSelector
	{
		Color m_BeginColor = Color.White;
		Color m_EndColor = Color.Black;
		GradientStyle m_GradientStyle;

		public NGradientImageSelector()
		{
			CreatePanels();
		}

		public Color BeginColor { get { return m_BeginColor; } set { m_BeginColor = value; SmartInvalidate(); } }
		public Color EndColor { get { return m_EndColor; } set { m_EndColor = value; SmartInvalidate(); } }

		/// <summary>
		/// Setting rebuilds the panels; the selected index is kept when the new style has it.
		/// </summary>
		public GradientStyle GradientStyle
		{
			get { return m_GradientStyle; }
			set
			{
				m_GradientStyle = value;
				CreatePanels();
			}
		}

		void CreatePanels()
		{
			int selected = SelectedPanelIndex;
			m_arrPanels.Clear();
			int count = m_GradientStyle == GradientStyle.FromCenter ? 2 : 4;
			for (int i = 0; i < count; i++)
				m_arrPanels.Add(new NGradientPanel(this, (GradientVariant)i));
			RearrangePanels();
			SelectPanel(selected);
		}

		class NGradientPanel : NBasePanel
		{
			GradientVariant m_Variant;

			public NGradientPanel(NGradientImageSelector owner, GradientVariant variant)
				: base(owner, (int)ExBorderStyles.sbsRaisedInner)
			{
				m_Variant = variant;
			}

			public override void Draw(Graphics g)
			{
				NGradientImageSelector owner = (NGradientImageSelector)m_Owner;
				FillEffect fillEffect = new FillEffect();
				fillEffect.SetGradient(owner.GradientStyle, m_Variant, owner.BeginColor, owner.EndColor);
				DrawFillEffect(g, fillEffect);
			}
		}
	}

	/// <summary>
	/// One panel per PatternType, in BeginColor and EndColor.
	/// </summary>
	internal class NPatternImageSelector : NImageSelector
	{
		Color m_BeginColor = Color.White;
		Color m_EndColor = Color.Black;

		public NPatternImageSelector()
		{
			foreach (PatternType pattern in Enum.GetValues(typeof(PatternType)))
				m_arrPanels.Add(new NPatternPanel(this, pattern));
			RearrangePanels();
		}

		public Color BeginColor { get { return m_BeginColor; } set { m_BeginColor = value; SmartInvalidate(); } }
		public Color EndColor { get { return m_EndColor; } set { m_EndColor = value; SmartInvalidate(); } }

		class NPatternPanel : NBasePanel
		{
			PatternType m_Pattern;

			public NPatternPanel(NPatternImageSelector owner, PatternType pattern)
				: base(owner, (int)ExBorderStyles.sbsRaisedInner)
			{
				m_Pattern = pattern;
			}

			public override void Draw(Graphics g)
			{
				NPatternImageSelector owner = (NPatternImageSelector)m_Owner;
				FillEffect fillEffect = new FillEffect();
				fillEffect.SetPattern(m_Pattern, owner.BeginColor, owner.EndColor);
				DrawFillEffect(g, fillEffect);
			}
		}
	}
}
