/*
 * A LongPressButton for keyboard keys that adds two WPF dependency properties: Palette, an
 * IButtonPalette, and KeepPressed, a bool that defaults to false. Both CLR wrappers only forward
 * to SetValue and GetValue, because bindings and styles read and write the registered properties
 * directly.
 */
using System.Windows;

using Lorvalor.Platform.Common.Shared.Ui;
using Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes;
using Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.Light;

namespace Lorvalor.Platform.Modules.IO.Keyboard.View
{
    public partial class Button : LongPressButton
    {
        public Button()
        {
            InitializeComponent();
        }

        public IButtonPalette Palette
        {
            set => SetValue(PaletteProperty, value);
            get => (IButtonPalette) GetValue(PaletteProperty);
        }

        /// <summary>
        /// The default palette is a single LightStandardKeyPalette instance held in the metadata
        /// and shared by every Button that never sets Palette.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty =
            DependencyProperty.Register("Palette", propertyType: typeof(IButtonPalette), ownerType: typeof(Button),
                                        typeMetadata: new PropertyMetadata(new LightStandardKeyPalette()));

        public static readonly DependencyProperty KeepPressedProperty =
            DependencyProperty.Register("KeepPressed", propertyType: typeof(bool), ownerType: typeof(Button),
                typeMetadata: new PropertyMetadata(false));

        public bool KeepPressed
        {
            set => SetValue(KeepPressedProperty, value);
            get => (bool) GetValue(KeepPressedProperty);
        }
    }
}
