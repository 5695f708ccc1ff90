/*
 * A serializable style object, editable in a property grid, that holds one background color.
 * Setting the color goes through SetProperty, which stores only changed values and then raises
 * PropertyChanged through a direct delegate call. Equality and hashing use only the runtime type
 * and the localized display string, so two instances of the same type compare equal even when
 * their colors differ.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.GUI.Transparent;

namespace GalveDex.Symbols.Base
{
    [Serializable]
    public class ColorStyle : INotifyPropertyChanged, IPropertyFilter
    {
        /// <summary>
        /// The backing delegate is not serialized, so subscribers are not saved with the style.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected Color color;
        protected ArrayList visibleProperties;

        public ColorStyle(Color color)
        {
            this.color = color;
            // Capacity 1 matches the single property name added next.
            visibleProperties = new ArrayList(1);
            visibleProperties.Add ("BackgroundColor");
        }


		[SRDisplayName("DisplayName_BackgroundColor")]
		[Browsable(true)]
		[SRCategory("Category_Color")]
		[SRDescription("ColorStyle_BackgroundColor")]
		[Editor(typeof(GalveDex.GUI.Editors.ColorEditor.CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Color BackgroundColor
        {
            get {
                return this.color;
            }
            set {
				SetProperty(ref color, value);
            }
        }

        [Browsable(false)]
		[DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
        public TPanel Parent
        {
            get {
                return null;
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public ArrayList VisibleProperties {
            get {
                return visibleProperties;
            }
        }

        protected bool SetProperty<T>(ref T propertyField, T value)
        {
            // Assigning the current value returns false and raises no event.
            if (Equals(value, propertyField))
            {
                return false;
            }
            propertyField = value;
            // DynamicInvoke runs OnPropertyChanged synchronously on the caller's thread; there is
            // no marshalling to a UI thread.
            Invoke(new MethodInvoker(OnPropertyChanged));
            return true;
        }

        protected virtual void OnPropertyChanged()
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // A null property name tells listeners that all properties may have changed.
                handler(this, new PropertyChangedEventArgs(null));
            }
        }

        public object Invoke(Delegate method)
        {
            return Invoke(method, null);
        }

        public object Invoke(Delegate method, object[] args)
        {
            return method.DynamicInvoke(args);
        }
        
        public override string ToString()
        {
            return Language.Lang.GetString ("DisplayName_BackgroundColor");
        }
        
        public override bool Equals(object obj)
        {
            // Color is ignored: matching type and ToString text decide equality.
            if (obj == null || GetType () != obj.GetType ())
            {
                return false;
            }
            else if (!obj.ToString ().Equals (ToString ())) return false;
            else return true;
        }

        public override int GetHashCode()
        {
            // Hashes the same string Equals compares, so equal objects share a hash code.
            return ToString().GetHashCode();
        }
    }
}
