using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// A panel showing an image file, scaled into the panel with its aspect kept.
	/// </summary>
	internal class NImagePanel : NBasePanel
	{
		protected string m_FileName;
		protected string m_Alias;
		protected bool m_bStoreInGallery;
		// Loaded on first draw; m_bImageLoaded stays true when the file cannot be read.
		protected Image m_Image;
		protected bool m_bImageLoaded;

		public NImagePanel(NImageSelector owner, int borderStyle, string fileName, string alias, bool storeInGallery)
			: base(owner, borderStyle)
		{
			m_FileName = fileName;
			m_Alias = alias;
			m_bStoreInGallery = storeInGallery;
		}

		public string FileName
		{
			get { return m_FileName; }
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

		/// <summary>
		/// Draws the image centred in ContentRectangle, as large as fits without distortion. A file
		/// that cannot be read leaves the panel empty.
		/// </summary>
		public override void Draw(Graphics g)
		{
			if (!m_bImageLoaded)
			{
				m_bImageLoaded = true;
				try
				{
					// A copy, so that the file is not kept open.
					using (Image image = Image.FromFile(m_FileName))
						m_Image = new Bitmap(image);
				}
				catch (Exception)
				{
				}
			}

			Rectangle rc = ContentRectangle;

			if (m_Image == null)
				return;

			float scale = Math.Min((float)rc.Width / m_Image.Width, (float)rc.Height / m_Image.Height);
			int width = Math.Max(1, (int)(m_Image.Width * scale));
			int height = Math.Max(1, (int)(m_Image.Height * scale));

			g.DrawImage(m_Image, rc.X + (rc.Width - width) / 2, rc.Y + (rc.Height - height) / 2, width, height);
		}
	}

	internal class NImageGalleryItem
	{
		protected string m_FileName;
		protected string m_Alias;

		public NImageGalleryItem(string fileName, string alias)
		{
			m_FileName = fileName;
			m_Alias = alias;
		}

		public string FileName
		{
			get { return m_FileName; }
		}

		public string Alias
		{
			get { return m_Alias; }
		}
	}

	/// <summary>
	/// The per-user image gallery: a list of NImageGalleryItem read from the registry when
	/// constructed. Each item is one value named by its index, holding { file name, alias }.
	/// </summary>
	internal class NImageGallery : ArrayList
	{
		internal const string RegistryKey = @"Software\Chart\ImageGallery";

		public NImageGallery()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey))
			{
				if (key == null)
					return;

				for (int i = 0; ; i++)
				{
					string[] item = key.GetValue(i.ToString()) as string[];

					if (item == null || item.Length != 2)
						break;

					Add(new NImageGalleryItem(item[0], item[1]));
				}
			}
		}

		/// <summary>
		/// Replaces the registry copy with the items of this list.
		/// </summary>
		public void WriteToRegistry()
		{
			Registry.CurrentUser.DeleteSubKeyTree(RegistryKey, false);

			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
			{
				for (int i = 0; i < Count; i++)
				{
					NImageGalleryItem item = (NImageGalleryItem)this[i];

					key.SetValue(i.ToString(), new string[] { item.FileName, item.Alias }, RegistryValueKind.MultiString);
				}
			}
		}
	}

	/// <summary>
	/// Hosts an image selector sized to its panel grid so that the container scrolls it, and
	/// zooms its panels between MinPanelSize and MaxPanelSize.
	/// </summary>
	internal class NScollableImageSelector : ScrollableControl
	{
		internal const int MinPanelSize = 30;
		internal const int MaxPanelSize = 120;
		internal const int ZoomStep = 15;

		protected NImageSelector m_ImageSelector;

		public NImageSelector ImageSelector
		{
			get { return m_ImageSelector; }
			set
			{
				if (m_ImageSelector != null)
				{
					m_ImageSelector.SelectedItemChanged -= new EventHandler(ImageSelector_SelectedItemChanged);
					Controls.Remove(m_ImageSelector);
				}

				m_ImageSelector = value;

				if (m_ImageSelector != null)
				{
					m_ImageSelector.SelectedItemChanged += new EventHandler(ImageSelector_SelectedItemChanged);
					Controls.Add(m_ImageSelector);
					UpdateSelectorSize();
				}
			}
		}

		public void ZoomIn()
		{
			Zoom(ZoomStep);
		}

		public void ZoomOut()
		{
			Zoom(-ZoomStep);
		}

		public bool CanZoomIn()
		{
			return m_ImageSelector != null && m_ImageSelector.PanelSize.Width < MaxPanelSize;
		}

		public bool CanZoomOut()
		{
			return m_ImageSelector != null && m_ImageSelector.PanelSize.Width > MinPanelSize;
		}

		protected void Zoom(int step)
		{
			if (m_ImageSelector == null)
				return;

			int size = Math.Max(MinPanelSize, Math.Min(MaxPanelSize, m_ImageSelector.PanelSize.Width + step));

			m_ImageSelector.PanelSize = new Size(size, size);
			UpdateSelectorSize();
			m_ImageSelector.Invalidate();
		}

		/// <summary>
		/// Lays the panels out in the container's width, less room for the vertical scroll bar,
		/// and gives the selector the size of the grid.
		/// </summary>
		protected void UpdateSelectorSize()
		{
			m_ImageSelector.Location = AutoScrollPosition;
			m_ImageSelector.Width = Width - SystemInformation.VerticalScrollBarWidth;
			m_ImageSelector.RearrangePanels();
			m_ImageSelector.Size = m_ImageSelector.GetSize();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_ImageSelector != null)
				UpdateSelectorSize();
		}

		// Panels are added and deleted together with a change of selection (the new panel is
		// selected; a deletion raises the event), so the grid size is refreshed then.
		void ImageSelector_SelectedItemChanged(object sender, EventArgs e)
		{
			UpdateSelectorSize();
		}
	}
}
