/*
 * Theme and colour helpers: one detects the light phone theme from the foreground colour, and one
 * builds a brush from an "#AARRGGBB" string.
 */
using Microsoft.Phone.Shell;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ChineseInput.Class
{
    public sealed class Define
    {
		public static bool IsLightTheme()
        {
            String foregroundColor = Application.Current.Resources["PhoneForegroundColor"].ToString();
            // The resource's ToString gives "#AARRGGBB". Any other foreground colour counts as the
            // dark theme.
            if (foregroundColor == "#DE000000") //Light Theme color
                return true;
            else
                return false;
        }

        public static SolidColorBrush GetColorFromHexa(string hexaColor)
        {
            // Needs nine characters, with alpha first. For example, "#FF1E90FF" gives A=255, R=30,
            // G=144, B=255. A six-digit "#RRGGBB" string makes Substring throw.
            return new SolidColorBrush(
                Color.FromArgb(
                    Convert.ToByte(hexaColor.Substring(1, 2), 16),
                    Convert.ToByte(hexaColor.Substring(3, 2), 16),
                    Convert.ToByte(hexaColor.Substring(5, 2), 16),
                    Convert.ToByte(hexaColor.Substring(7, 2), 16)
                )
            );
        }
    }
}
