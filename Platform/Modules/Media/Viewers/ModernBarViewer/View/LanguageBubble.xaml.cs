/*
 * Code-behind for a bubble that shows a language as an upper-case two-letter code. Setting Culture
 * runs a change callback that derives LanguageSign, and its setter is private, so the sign follows
 * Culture. Palette is only stored here; nothing in this code reads it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model.Palettes;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    /// <summary>
    /// Logique d'interaction pour LanguageBubble.xaml
    /// </summary>
    public partial class LanguageBubble
    {
        /// <summary>
        /// "??" is shown until a culture is assigned.
        /// </summary>
        public static readonly DependencyProperty LanguageSignProperty =
            DependencyProperty.Register("LanguageSign", typeof(String), typeof(LanguageBubble), new PropertyMetadata("??"));
        /// <summary>
        /// Defaults to null, so the bubble has no palette until one is assigned.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty =
            DependencyProperty.Register("Palette", typeof(LanguagePalette), typeof(LanguageBubble), new PropertyMetadata(null));
        /// <summary>
        /// With a null default, the callback does not run until a Culture is set, so LanguageSign
        /// keeps its "??" default until then.
        /// </summary>
        public static readonly DependencyProperty CultureProperty =
            DependencyProperty.Register("Culture", typeof(CultureInfo), typeof(LanguageBubble), new FrameworkPropertyMetadata(null, CulturePropertyChangedCallback));


        public LanguagePalette Palette
        {
            get
            {
                return (LanguagePalette)GetValue(PaletteProperty);
            }
            set
            {
                SetValue(PaletteProperty, value);
            }
        }
        public String LanguageSign
        {
            get
            {
                return (String)GetValue(LanguageSignProperty);
            }
            // Private, so callers change the sign by setting Culture rather than writing it
            // directly.
            private set
            {
                SetValue(LanguageSignProperty, value);
            }
        }
        public CultureInfo Culture
        {
            get
            {
                return (CultureInfo)GetValue(CultureProperty);
            }
            set
            {
                SetValue(CultureProperty, value);
            }
        }

        public LanguageBubble()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the culture's two-letter ISO language name in upper case, e.g. "en" becomes "EN";
        /// a null Culture, as when no language is selected, shows no sign.
        /// </summary>
        private static void CulturePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback is registered only for LanguageBubble, so this cast holds.
            var bubble = (LanguageBubble) sender;

            // ToUpper uses the current culture's casing rules. Setting Culture back to null stores
            // a null sign rather than returning to "??".
            var newLanguageSign = ((CultureInfo) args.NewValue)?.TwoLetterISOLanguageName.ToUpper();
            bubble.LanguageSign = newLanguageSign;
        }
    }
}
