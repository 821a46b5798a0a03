/*
 * Holds a Direct3D mesh model with its materials, textures and screen position, loaded from a
 * model file and a texture file under the application's Media\Models folder. Construction and each
 * change of a file path rebuild the mesh on the device from Module1.GetD3DDevice through
 * CreateMesh, which clears the old textures first. SetPos stores position and angle, and
 * double.MinValue on both axes marks that no position is set. Disposal and finalization both end
 * in ClearTexture.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MapEngine
{
    public partial class MeshModel:IDisposable
    {
        /// <summary>
        /// double.MinValue on x and y means no position has been set; the constructor and Clear
        /// both use this value.
        /// </summary>
        private MPoint position;
        private float angle;
        /// <summary>
        /// CreateMesh resets this to false before reloading, so a rebuild always starts invisible.
        /// </summary>
        private bool isVisible;
        private String model_file;
        private String texture_file;
        private unsafe ID3DXMesh* mesh;
        private unsafe ID3DXMesh* orig;

        private unsafe _D3DMATERIAL9* materials;
        private unsafe IDirect3DTexture9** textures;
        private UInt32 num_materials;
        private unsafe ScreenIcon* screen_icon;

        public unsafe MeshModel()
        {
            position.x = double.MinValue;
            position.y = double.MinValue;
            model_file = Application.StartupPath + "\\Media\\Models\\arrow.x";

            texture_file = Application.StartupPath + "\\Media\\Models\\arrow.png";

            orig = null;
            mesh = null;
            materials = null;
            textures = null;
            num_materials = 0;
            screen_icon = null;
            isVisible = false;

            CreateMesh(Module1.GetD3DDevice());
        }

        ~MeshModel()
        {
            Dispose(false);
        }
        #region IDisposable Members

        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }

        private void ReleaseUnmanaged()
        {
            ClearTexture();
        }
        public float GetAngle()
        {
            return this.angle;
        }
        /// <summary>
        /// Stores the position and angle only; the call to GetD3DDevice is made but its result is not used,
        /// and the method always returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetPos(MPoint position, float angle)
        {
            Module1.GetD3DDevice();
            this.position = position;
            this.angle = angle;
            
            return true;
        }
        public bool IsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.isVisible; }
        }


        /// <summary>
        /// Assigning a path reloads the mesh at once; a failed load is not reported, because the
        /// setter discards CreateMesh's result.
        /// </summary>
        public unsafe string ModelFilePath
        {
            get { return model_file; }
            set { model_file = value;
            CreateMesh(Module1.GetD3DDevice());
            }
        }


        public unsafe string TextureFilePath
        {
            get { return texture_file; }
            set { texture_file = value;
            CreateMesh(Module1.GetD3DDevice());  
            }
        }

        

        public void Clear()
        {
            position.x = double.MinValue;
            position.y = double.MinValue;
        }
        
        /// <summary>
        /// Order matters here: textures are cleared before Load, and StoreCloned runs only after a
        /// successful Load; the first failure returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool CreateMesh(IDirect3DDevice9* device)
        {
            isVisible = false;
            ClearTexture();
            if (!Load(device))
                return false;

            if (!StoreCloned(device))
                return false;

            
            return true;
        }



        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
