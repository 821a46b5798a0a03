// Stands in for the renderer's textures of display objects (the Direct3D textures made from the
// pictures of the media shown on the map): a texture is a native block tied to a copy of its
// bitmap, released by the texture set as before.
using System.Drawing;

namespace MapEngine
{
	public partial class DisplayObjectTextureSet
	{
		/// <summary>
		/// Makes the texture of the size (16, 32 or 64 pixels) from the bitmap, in place of the
		/// one of that size; other sizes are not kept.
		/// </summary>
		public unsafe void AddTexture(Bitmap bitmap, int size)
		{
			IDirect3DTexture9* texture = NativeObjects.New<IDirect3DTexture9>(new Bitmap(bitmap, size, size));
			switch (size)
			{
				case 16:
					Module1.delete(this.texture_16x16);
					this.texture_16x16 = texture;
					break;
				case 32:
					Module1.delete(this.texture_32x32);
					this.texture_32x32 = texture;
					break;
				case 64:
					Module1.delete(this.texture_64x64);
					this.texture_64x64 = texture;
					break;
				default:
					Module1.delete(texture);
					break;
			}
		}
	}
}
