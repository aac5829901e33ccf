/*
 * Shows a picker of image panels loaded from a saved gallery and writes the chosen panels back to
 * it. Init reads each gallery item and keeps a panel only when its file exists. The
 * SelectedImageFile setter either selects a panel that has the same file name or appends a new
 * panel. StoreGallery writes out only panels whose StoreInGallery is set, replacing the gallery's
 * earlier contents.
 */
namespace Xceed.Chart.Standard
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.ComponentModel.Design;

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class NFileImageSelector : NImageSelector
    {
        /// <summary>
        /// Default layout is 60x60 panels spaced 2 pixels apart, overflowing horizontally.
        /// </summary>
        public NFileImageSelector()
            : base(new Size(60, 60), new Size(2, 2), 
                LayoutStrategy.lsHorizontalOverflow)
        {
            this.Init();
        }

        public NFileImageSelector( Size panelSize, 
            Size panelDistance, LayoutStrategy layoutStrategy) 
            : base(panelSize, panelDistance, layoutStrategy)
        {
            this.Init();
            // Only this constructor sets the delete-button flag, after Init has built the panels.
            m_bAcceptDeleteButton = true;
        }

        internal string SelectedImageFile
        {
            get
            {
                // Returns empty when nothing is selected, when the selected file no longer exists,
                // or when FileInfo throws on the stored path.
                NImagePanel panel = (NImagePanel)SelectedPanel;

                if (panel == null)
                    return string.Empty;
                try
                {
                    FileInfo fileInfo = new FileInfo(panel.FileName);

                    if (fileInfo.Exists)
                        return panel.FileName;
                    else
                        return string.Empty;
                }
                catch(Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                // A null or empty value leaves the current selection unchanged.
                if (value == null || value == string.Empty)
                    return;

                for (int i = 0; i < m_arrPanels.Count; i++)
                {
                    NImagePanel cp = (NImagePanel)m_arrPanels[i];
                    // Plain string equality is case-sensitive, so paths differing only in case get
                    // separate panels.
                    if (cp.FileName == value)
                    {
                        SelectedPanelIndex = i;
                        return;
                    }
                }

                // The last argument is false here, while Init passes true for panels loaded from
                // the gallery.
                AddPanel(new NImagePanel(this, (int)ExBorderStyles.sbsRaisedInner, value, string.Empty, false));
                // Rearranging before selecting means the appended panel, at index Count - 1, is
                // laid out when it becomes selected.
                RearrangePanels();
                SelectedPanelIndex = m_arrPanels.Count - 1;
            }
        }

        internal void StoreGallery()
        {
            NImageGallery gallery = new NImageGallery();

            // Clearing discards the items the new gallery just loaded, so the saved list is
            // replaced rather than merged.
            gallery.Clear();

            for (int i = 0; i < m_arrPanels.Count; i++)
            {
                NImagePanel cp = (NImagePanel)m_arrPanels[i];

                if (cp.StoreInGallery == false)
                    continue;

                gallery.Add(new NImageGalleryItem(cp.FileName, cp.Alias));
            }

            gallery.WriteToRegistry();
        }

        protected void Init()
        {
            NImageGallery gallery = new NImageGallery();

            // Clearing first keeps a repeated Init from duplicating panels.
            m_arrPanels.Clear();

            for (int i = 0; i < gallery.Count; i++ )
            {
                NImagePanel cp = null;
                NImageGalleryItem cig = (NImageGalleryItem)gallery[i];

                // Missing files and paths that throw are skipped without notice, so the panels
                // keep the gallery's order minus the dropped items.
                try
                {
                    FileInfo fi = new FileInfo(cig.FileName);

                    if (fi.Exists)
                        cp = new NImagePanel(this, (int)ExBorderStyles.sbsRaisedInner, cig.FileName, cig.Alias, true);
                }
                catch(Exception)
                {}
                if (cp != null)
                    m_arrPanels.Add(cp);
            }

            RearrangePanels();
        }        
    }
}
