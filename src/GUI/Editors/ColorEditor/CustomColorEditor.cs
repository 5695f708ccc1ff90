using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace GalveDex.GUI.Editors.ColorEditor
{
    /// <summary>
    /// Drop-down editor for Color values using the ColorPicker.
    /// </summary>
    public class CustomColorEditor : UITypeEditor
    {
        ColorPicker colorUI;

        /// <summary>
        /// Displays the ColorPicker and returns the picked colour.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (svc == null)
                    return value;

                // One picker is created lazily and reused by every edit through this editor
                // instance.
                if (colorUI == null)
                    colorUI = new ColorPicker();
                colorUI.Start(svc, (value is Color) ? (Color)value : Color.White);
                // DropDownControl blocks until the drop-down closes.
                svc.DropDownControl(colorUI);
                value = colorUI.SelectedColor;
                colorUI.End();
            }
            return value;
        }

        /// <summary>
        /// Sets the TypeEditor style, in this case it is a DropDown style.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// The value is shown as a colour swatch.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Paints the colour swatch.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value is Color)
                using (SolidBrush b = new SolidBrush((Color)e.Value))
                    e.Graphics.FillRectangle(b, e.Bounds);
        }
    }
}
