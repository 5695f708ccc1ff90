/*
 * Page built around a fixed bitmap that is passed in; rendering returns that stored bitmap instead
 * of drawing symbols.
 */
using System;
using System.Drawing;
using GalveDex.XML.Structure.Base;

namespace GalveDex.XML.Structure.Pages
{
    [Serializable]
    class StaticPage : PageBase
    {
        private Bitmap image;

        public Bitmap Image
        {
            get { return image; }
            set { image = value; }
        }

        #region CTOR
        public StaticPage(Bitmap img)
        {
            xmlTag = "StaticPage";
            Image = img;
        }
        #endregion
        /// <summary>
        /// Returns the same instance on every call, so disposing the result also disposes the
        /// page's Image.
        /// </summary>
        public override Bitmap RenderToBitmap()
        {
            return Image;
        }
    }
}
