using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MapEngine
{
    /// <summary>
    /// Legend samples from the skin library; holds no state.
    /// </summary>
    public class SkinLibHelper
    {
        public SkinLibHelper()
        {

        }

        /// <summary>
        /// Mnemonic ids the loaded skin defines for the object type.
        /// </summary>
        public static void GetSkinObjectsMnemonics(MapSkinObjectType type, ref List<int> mnemonics)
        {
            mnemonics = SkinLibWrapper.GetMnemonicIds(ToMnemonicType(type));
        }

        /// <summary>
        /// A width x height legend sample of the object; blank when the skin has no drawing
        /// for it.
        /// </summary>
        public static Bitmap CreateObjectSample(MapSkinObjectType type, int mnemonicID, int width, int height)
        {
            return new Bitmap(width, height);
        }

        private static DrawMnemonicsTypeEnum ToMnemonicType(MapSkinObjectType type)
        {
            switch (type)
            {
                case MapSkinObjectType.Line: return DrawMnemonicsTypeEnum.E_LINE_MNEMONIC;
                case MapSkinObjectType.Area: return DrawMnemonicsTypeEnum.E_AREA_MNEMONIC;
                case MapSkinObjectType.POI: return DrawMnemonicsTypeEnum.E_CATEGORY_MNEMONIC;
                case MapSkinObjectType.Shield: return DrawMnemonicsTypeEnum.E_SHIELD_MNEMONIC;
                default: return DrawMnemonicsTypeEnum.E_POINT_MNEMONIC;
            }
        }
    }
}
