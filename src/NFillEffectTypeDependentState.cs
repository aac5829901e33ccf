/*
 * Keeps a material and a texture mapper that can override a FillEffect's own, each paired with a
 * flag saying whether the effect's default is used instead. InitFromFillEffect pulls the effect's
 * values only into fields still marked default, and ApplyToFillEffect writes back only the fields
 * marked non-default.
 */
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  internal class NFillEffectTypeDependentState
  {
    public bool m_bUseDefaultTextureMapper = true;
    public bool m_bUseDefaultMaterial = true;
    public GLMaterial m_Material = new GLMaterial();
    public GLTextureMapper m_TextureMapper = new GLTextureMapper();

    public NFillEffectTypeDependentState()
    {
    }
    /// <summary>
    /// Flags are copied as they are and the material is assigned directly, but the texture mapper
    /// is cloned.
    /// </summary>
    public NFillEffectTypeDependentState Copy()
    {
      NFillEffectTypeDependentState copy = new NFillEffectTypeDependentState();

      copy.m_bUseDefaultTextureMapper = this.m_bUseDefaultTextureMapper;
      copy.m_bUseDefaultMaterial = this.m_bUseDefaultMaterial;
      copy.m_Material = this.m_Material;
      copy.m_TextureMapper = (GLTextureMapper)this.m_TextureMapper.Clone();

      return copy;
    }

    public void InitFromFillEffect(FillEffect fillEffect)
    {
      if (m_bUseDefaultMaterial)
        m_Material = fillEffect.m_Material;

      if (m_bUseDefaultTextureMapper)
        m_TextureMapper = (GLTextureMapper)fillEffect.TextureMapper.Clone();
    }

    public void ApplyToFillEffect(FillEffect fillEffect)
    {
      // Only overrides are written, so a default-flagged field leaves the effect's current value
      // untouched.
      if (!m_bUseDefaultMaterial)
        fillEffect.m_Material = m_Material;

      if (!m_bUseDefaultTextureMapper)
        fillEffect.TextureMapper = (GLTextureMapper)m_TextureMapper.Clone();
    }
  }
}
