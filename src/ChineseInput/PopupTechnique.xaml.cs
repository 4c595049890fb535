/*
 * Builds the popup from its XAML and makes TextAreaPin_W visible only when
 * Class.Effects.IsLightTheme() returns true.
 */
namespace ChineseInput
{
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Marketplace;
    using Microsoft.Xna.Framework.Input.Touch;
    using Microsoft.Xna.Framework;

    public partial class PopupTechnique : UserControl
    {
        public PopupTechnique()
        {
            InitializeComponent();
            if (Class.Effects.IsLightTheme())
                TextAreaPin_W.Visibility = Visibility.Visible;
        }
    }
}
