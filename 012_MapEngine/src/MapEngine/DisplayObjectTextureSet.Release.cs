/*
 * Deletes the three native textures of the set and clears their fields.
 */
namespace MapEngine
{
    public partial class DisplayObjectTextureSet
    {
        /// <summary>
        /// Releases the three textures.
        /// </summary>
        private unsafe void ReleaseTextures()
        {
            Module1.delete(this.texture_16x16);
            Module1.delete(this.texture_32x32);
            Module1.delete(this.texture_64x64);
            // Nulling afterwards leaves no field pointing at a deleted texture.
            this.texture_16x16 = null;
            this.texture_32x32 = null;
            this.texture_64x64 = null;
        }
    }
}
