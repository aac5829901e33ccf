using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// The predefined advanced-gradient schemes, in the order of the dialog's combo list (after
	/// "Custom").
	/// </summary>
	internal enum AdvancedGradientScheme
	{
		WhiteOnBlack, WhiteOnRed, WhiteOnGreen, WhiteOnBlue, Red, Green, Blue, Sunset, NightFall1, NightFall2,
		Ocean1, Ocean2, Ocean3, Ocean4, CalmWater1, CalmWater2, Desert1, Desert2, Fire1, Fire2,
		Fog1, Fog2, Mahogany1, Mahogany2
	}

	/// <summary>
	/// A panel showing an advanced gradient, drawn through FillEffect and kept as a bitmap until
	/// ClearBitmap or a change of size.
	/// </summary>
	internal class NAdvancedGradientPanel : NBasePanel
	{
		protected GLAdvancedGradientDescription m_Description;
		protected string m_Alias = string.Empty;
		protected bool m_bStoreInGallery;
		protected Bitmap m_Bitmap;

		public NAdvancedGradientPanel(NImageSelector owner, int borderStyle, GLAdvancedGradientDescription description)
			: base(owner, borderStyle)
		{
			m_Description = description;
		}

		public GLAdvancedGradientDescription AdvancedGradientDescription
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		public string Alias
		{
			get { return m_Alias; }
			set { m_Alias = value; }
		}

		public bool StoreInGallery
		{
			get { return m_bStoreInGallery; }
			set { m_bStoreInGallery = value; }
		}

		/// <summary>Drops the cached preview, so the next draw renders the description again.</summary>
		public void ClearBitmap()
		{
			if (m_Bitmap != null)
				m_Bitmap.Dispose();
			m_Bitmap = null;
		}

		public override object Clone()
		{
			NAdvancedGradientPanel panel = (NAdvancedGradientPanel)MemberwiseClone();
			panel.m_Bitmap = null;
			return panel;
		}

		public override void Draw(Graphics g)
		{
			Rectangle rc = ContentRectangle;
			if (rc.Width <= 0 || rc.Height <= 0)
				return;

			if (m_Bitmap != null && m_Bitmap.Size != rc.Size)
				ClearBitmap();
			if (m_Bitmap == null)
			{
				FillEffect fillEffect = new FillEffect();
				fillEffect.SetAdvancedGradient(m_Description);
				m_Bitmap = fillEffect.RenderToBitmap(rc.Size);
			}
			g.DrawImage(m_Bitmap, rc.Location);
		}
	}

	/// <summary>
	/// Shows either the custom advanced gradients (kept in the registry) or the gradients of one
	/// predefined scheme.
	/// </summary>
	internal class NAdvancedGradientSelector : NImageSelector
	{
		internal const string RegistryKey = @"Software\Chart\AdvancedGradients";

		// Per scheme: background colour, then the two spot colours (RGB).
		static readonly int[,] s_SchemeColors = new int[,] {
			{ 0x000000, 0xFFFFFF, 0xC0C0C0 }, { 0xB00000, 0xFFFFFF, 0xFFC8C8 }, { 0x008000, 0xFFFFFF, 0xC8FFC8 },
			{ 0x0000A0, 0xFFFFFF, 0xC8C8FF }, { 0x400000, 0xFF0000, 0xFF8080 }, { 0x004000, 0x00FF00, 0x80FF80 },
			{ 0x000040, 0x0000FF, 0x8080FF }, { 0x500028, 0xFFA000, 0xFFFF80 }, { 0x000028, 0x5050A0, 0xC8C8FF },
			{ 0x140032, 0x783CA0, 0xFFC878 }, { 0x002850, 0x00A0C8, 0xA0F0FF }, { 0x003C3C, 0x00C8A0, 0xC8FFF0 },
			{ 0x00143C, 0x2878DC, 0x00DCDC }, { 0x0A3264, 0x64B4FF, 0xFFFFFF }, { 0x4682B4, 0xB0E0E6, 0xFFFFFF },
			{ 0x5F9EA0, 0xE0FFFF, 0xAFEEEE }, { 0xA0522D, 0xF4A460, 0xFFE4B5 }, { 0xD2B48C, 0xFFEBCD, 0xFFFFE0 },
			{ 0x800000, 0xFF4500, 0xFFD700 }, { 0x3C0000, 0xFF8C00, 0xFFFF00 }, { 0x808080, 0xDCDCDC, 0xFFFFFF },
			{ 0x708090, 0xD3D3D3, 0xF5F5F5 }, { 0x4A140A, 0xC04000, 0xDE8050 }, { 0x670A0A, 0xA52A2A, 0xE9967A } };

		// Per gradient of a scheme, its spots: spot colour (1 or 2), x, y, size.
		static readonly float[][] s_Layouts = new float[][] {
			new float[] { 1, 0.5f, 0.5f, 0.6f },
			new float[] { 1, 0.2f, 0.2f, 0.7f },
			new float[] { 1, 0.8f, 0.8f, 0.7f },
			new float[] { 1, 0.5f, 1f, 0.8f },
			new float[] { 1, 0.25f, 0.5f, 0.4f, 2, 0.75f, 0.5f, 0.4f },
			new float[] { 2, 0.5f, 0.5f, 1f, 1, 0.5f, 0.5f, 0.3f } };

		protected ArrayList m_CustomAdvancedGradients = new ArrayList();

		/// <summary>Reads the custom gradients from the registry.</summary>
		public NAdvancedGradientSelector()
			: base(new Size(60, 60), new Size(2, 2), LayoutStrategy.lsHorizontalOverflow)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey))
			{
				if (key == null)
					return;

				// Each gradient is one value named by its index: { alias, background, "color x y size"... }.
				for (int i = 0; ; i++)
				{
					string[] item = key.GetValue(i.ToString()) as string[];

					if (item == null)
						break;

					GLAdvancedGradientDescription description = new GLAdvancedGradientDescription(null);
					description.BackgroundColor = Color.FromArgb(int.Parse(item[1], CultureInfo.InvariantCulture));
					description.Points.Clear();
					for (int j = 2; j < item.Length; j++)
					{
						string[] p = item[j].Split(' ');
						description.Points.Add(new GLAdvancedGradientPoint(Color.FromArgb(int.Parse(p[0], CultureInfo.InvariantCulture)),
							float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture),
							float.Parse(p[3], CultureInfo.InvariantCulture)));
					}

					NAdvancedGradientPanel panel = new NAdvancedGradientPanel(this, (int)ExBorderStyles.sbsRaisedInner, description);
					panel.Alias = item[0];
					panel.StoreInGallery = true;
					m_CustomAdvancedGradients.Add(panel);
				}
			}
		}

		/// <summary>The custom gradients (NAdvancedGradientPanel), shown when Custom is chosen.</summary>
		public ArrayList CustomAdvancedGradients
		{
			get { return m_CustomAdvancedGradients; }
		}

		/// <summary>Selects the shown panel whose description equals value, or none.</summary>
		public GLAdvancedGradientDescription SelectedAdvancedGradientDescription
		{
			set
			{
				for (int i = 0; i < m_arrPanels.Count; i++)
				{
					if (((NAdvancedGradientPanel)m_arrPanels[i]).AdvancedGradientDescription.Equals(value))
					{
						SelectedPanelIndex = i;
						return;
					}
				}
				SelectedPanelIndex = -1;
			}
		}

		/// <summary>The gradients of a predefined scheme, made afresh from its colours.</summary>
		static GLAdvancedGradientDescription[] GetSchemeGradients(AdvancedGradientScheme scheme)
		{
			int s = (int)scheme;
			GLAdvancedGradientDescription[] gradients = new GLAdvancedGradientDescription[s_Layouts.Length];

			for (int i = 0; i < s_Layouts.Length; i++)
			{
				GLAdvancedGradientDescription description = new GLAdvancedGradientDescription(null);
				description.BackgroundColor = SchemeColor(s, 0);
				description.Points.Clear();

				float[] spots = s_Layouts[i];
				for (int j = 0; j < spots.Length; j += 4)
					description.Points.Add(new GLAdvancedGradientPoint(SchemeColor(s, (int)spots[j]), spots[j + 1], spots[j + 2], spots[j + 3]));
				gradients[i] = description;
			}
			return gradients;
		}

		static Color SchemeColor(int scheme, int index)
		{
			return Color.FromArgb(unchecked((int)0xFF000000) | s_SchemeColors[scheme, index]);
		}

		/// <summary>
		/// Shows the custom gradients, or else the gradients of scheme. Nothing is selected then, and
		/// SelectedItemChanged is raised.
		/// </summary>
		public void LoadGradientsInSelector(bool bCustom, AdvancedGradientScheme scheme)
		{
			SelectPanel(-1);
			m_arrPanels.Clear();

			if (bCustom)
			{
				m_arrPanels.AddRange(m_CustomAdvancedGradients);
			}
			else
			{
				foreach (GLAdvancedGradientDescription description in GetSchemeGradients(scheme))
					m_arrPanels.Add(new NAdvancedGradientPanel(this, (int)ExBorderStyles.sbsRaisedInner, description));
			}

			RearrangePanels();
			OnSelectedItemChanged();
		}

		/// <summary>Replaces the registry's custom gradients with those marked StoreInGallery.</summary>
		public void StoreGallery()
		{
			Registry.CurrentUser.DeleteSubKeyTree(RegistryKey, false);

			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
			{
				int index = 0;
				foreach (NAdvancedGradientPanel panel in m_CustomAdvancedGradients)
				{
					if (!panel.StoreInGallery)
						continue;

					GLAdvancedGradientDescription description = panel.AdvancedGradientDescription;
					ArrayList item = new ArrayList();
					item.Add(panel.Alias);
					item.Add(description.BackgroundColor.ToArgb().ToString(CultureInfo.InvariantCulture));
					foreach (GLAdvancedGradientPoint p in description.Points)
						item.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:R} {2:R} {3:R}", p.Color.ToArgb(), p.X, p.Y, p.Size));

					key.SetValue((index++).ToString(), item.ToArray(typeof(string)), RegistryValueKind.MultiString);
				}
			}
		}
	}
}
