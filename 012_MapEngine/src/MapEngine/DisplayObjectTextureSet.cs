/*
 * Holds three raw Direct3D 9 texture pointers, sized 64, 32 and 16, plus an icon height
 * percentage, and hands the stored pointers out unchanged through getters. Both Dispose and the
 * finalizer end in ReleaseTextures.
 */
namespace MapEngine
{
    using System;

    public partial class DisplayObjectTextureSet : IDisposable
    {
        /// <summary>
        /// All three pointers start as null in the constructor, so each getter returns null until a
        /// texture is assigned.
        /// </summary>
        protected unsafe IDirect3DTexture9 *texture_64x64;
        protected unsafe IDirect3DTexture9 *texture_32x32;
        protected unsafe IDirect3DTexture9 *texture_16x16;
        /// <summary>
        /// Starts at 1.0; the setter stores any value, with no range check.
        /// </summary>
        protected double icon_height_percent;

        public unsafe DisplayObjectTextureSet()
        {
            this.texture_16x16 = null;
            this.texture_32x32 = null;
            this.texture_64x64 = null;
            this.icon_height_percent = 1.0;
        }

        ~DisplayObjectTextureSet()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Adds nothing beyond forwarding to ReleaseTextures.
        /// </summary>
        private void ReleaseTextureSet()
        {
            this.ReleaseTextures();
        }

        public unsafe IDirect3DTexture9* GetTexture64x64()
        {
            return this.texture_64x64;
        }

        public unsafe IDirect3DTexture9* GetTexture32x32()
        {
            return this.texture_32x32;
        }

        public unsafe IDirect3DTexture9* GetTexture16x16()
        {
            return this.texture_16x16;
        }

        public double GetIconHeightPercent()
        {
            return this.icon_height_percent;
        }

        public void SetIconHeightPercent(double val)
        {
            this.icon_height_percent = val;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is ignored; the finalizer and Dispose both end in ReleaseTextures.
            this.ReleaseTextures();
        }

        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit Dispose the finalizer is skipped, so ReleaseTextures is not reached again from
            // it.
            GC.SuppressFinalize(this);
        }
    }
}
