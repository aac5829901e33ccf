/*
 * Shows a button whose face previews a FillEffect. OnPaint renders the effect into a bitmap the
 * size of the draw rectangle and reuses that bitmap until Refresh disposes it. Refresh runs when
 * the FillEffect setter assigns a value, or when a click opens the effect's editor and ShowEditor
 * returns true. Both paths also raise FillEffectChanged.
 */
namespace Xceed.Chart.Standard
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class NFillEffectButton : NBaseOwnerDrawButton
    {
        public NFillEffectButton()
        {
            ButtonImageType = ButtonImageType.None;
            m_bDrawImageBoundRect = true;

            m_FillEffect = new FillEffect();
        }

        public override void Refresh()
        {
            // Dropping the cached preview makes the next paint render it again; Invalidate alone
            // would redraw the old bitmap.
            ClearBitmap();

            Invalidate();
        }

        public FillEffect FillEffect 
        { 
            get
            {
                return m_FillEffect;
            }
            set
            {
                // Listeners are notified before the preview is discarded. A null value is
                // accepted, and OnPaint then draws no preview.
                m_FillEffect = value;
                OnFillEffectChanged();
                Refresh();
            }
        }

        public event EventHandler FillEffectChanged;
        protected void OnFillEffectChanged()
        {
            if (FillEffectChanged == null)
                return;
            // Handlers receive null instead of an EventArgs instance.
            FillEffectChanged(this, null);
        }

        protected void ClearBitmap()
        {
            if (m_BitmapPreview != null)
            {
                m_BitmapPreview.Dispose();
                m_BitmapPreview = null;
            }
        }

        protected override void OnPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            Rectangle r = GetDrawRectangle();

            if (m_FillEffect != null)
            {
                // The bitmap is rendered once at the current size, so after a resize DrawImage
                // stretches the old bitmap until the next Refresh.
                if (m_BitmapPreview == null)
                    m_BitmapPreview = m_FillEffect.RenderToBitmap(new Size(r.Width, r.Height));

                graphics.DrawImage(m_BitmapPreview, r);                
            }
            base.OnPaint(sender, e);
        }

        protected override void OnClick(object sender, EventArgs e)
        {
            // Only a true result from ShowEditor raises the event and discards the cached preview.
            if (m_FillEffect.ShowEditor(FormStartPosition.CenterParent, new Point(0,0)) == true)
            {
                OnFillEffectChanged();
                Refresh();
            }                
        }

        protected FillEffect m_FillEffect;
        protected Bitmap m_BitmapPreview = null;
    }
}
