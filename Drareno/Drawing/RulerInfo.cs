/*
 * Holds the display settings of a ruler: whether it is shown, its colours, its label font and
 * whether it counts in metric units. The fields are public and plain. Set copies them from another
 * instance or, given null, restores the defaults, which is how the constructor starts. Equals and
 * GetHashCode compare two instances by value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Drareno.Util;

namespace Drareno.Drawing 
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RulerInfo 
    {
        /// <summary>
        /// One shared Font is handed to every instance reset to defaults, so they all reference the
        /// same object.
        /// </summary>
        private static readonly Font _default = new Font("Arial", 6.0f);
    
        public bool Enabled;
        public Color Foreground;
        public Color Background;
        public Color LabelColor;
        public Font Font;
        public bool Metric;
    
        //---------------------------------------------------------------------------------
        public RulerInfo() 
        {
            Set(null);
        }

        //---------------------------------------------------------------------------------
        public void Set(RulerInfo info) 
        {
            if (info!=null) 
            {
                Enabled    = info.Enabled;
                Foreground = info.Foreground;
                Background = info.Background;
                LabelColor = info.LabelColor;
                // Copies the Font reference, so both instances then share one Font object.
                Font       = info.Font;
                Metric     = info.Metric;
            } 
            else 
            {
                Enabled    = false;
                Foreground = Color.DimGray;
                Background = Color.Gainsboro;
                LabelColor = Color.Black;
                Font       = _default;
                Metric     = true;
            }
        }

        //---------------------------------------------------------------------------------
        public override bool Equals(object obj) 
        {
            RulerInfo info = obj as RulerInfo;
            if (info==null) 
                return false;
            // Fonts compare through object.Equals, so two null fonts count as equal.
            return Enabled==info.Enabled  && Metric==info.Metric &&
                object.Equals(Font, info.Font) &&
                Foreground==info.Foreground &&
                LabelColor==info.LabelColor &&
                Background==info.Background;
        }

        //---------------------------------------------------------------------------------
        public override int GetHashCode() 
        {
            int a = (Enabled ? 17 : 23);
            int b = (Metric  ? 13 : 7);
            // LabelColor is left out of the hash, which still keeps equal instances at equal
            // hashes; the products can overflow and wrap in C#'s default unchecked arithmetic.
            int hc = Foreground.GetHashCode()*a + Background.GetHashCode()*b*65536;
            if (Font!=null) {
                hc ^= Font.GetHashCode();
            }
            return hc;
        }
    }
}
