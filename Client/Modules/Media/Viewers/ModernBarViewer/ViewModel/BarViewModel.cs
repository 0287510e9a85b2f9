/*
 * Builds the bar's bindable state from one BarSettingsContract in its constructor: layout and dock
 * first, then languages, palettes, button order and visibility, gadget visibility and formats, and
 * the handicap target last. Buttons, Gadgets and Palette are created with the object and only
 * filled in, never replaced, so views bound to them keep their references. SetOrder parses a
 * comma-separated order string into the Buttons.Order array, mapping each name through
 * GetViewModelByName to one of those shared element instances. A language code with no matching
 * culture is logged and skipped rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Lorvalor.Client.Common.Types;
using Lorvalor.Client.Configuration.Types.Log;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Enums;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Model;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Model.Palettes;
using GeneralPalette = Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Model.Palettes.GeneralPalette;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class BarViewModel : ViewModelBase
    {
        /// <summary>
        /// SetOrder uses this when the order string is null, empty or whitespace; it lists all
        /// twelve buttons and no gadgets.
        /// </summary>
        public const string DEF_BUTTON_ORDER =
            "Home, Back, Up, Down, Forward, Reload, Power, Keyboard, ZoomIn, ZoomOut, Screensaver, Handicap";

        private string _handicapTarget;

        private Dock _gadgetsDock = Dock.Top;
        private BarVisage _visage = BarVisage.OneRowFlexi;

        /// <summary>
        /// Each setter in this class compares with Equals and calls OnPropertyChanged only when the
        /// value really changes; for the enum and Dock values that is a value comparison.
        /// </summary>
        public BarVisage Visage
        {
            get => _visage;
            set
            {
                if (Equals(value, _visage))
                {
                    return;
                }

                _visage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ModernBarViewer reads this each time it binds commands, to build the handicap button's
        /// TargetSwitchCommand, so it is stored last in the constructor, before any binding
        /// happens.
        /// </summary>
        public string HandicapTarget
        {
            get => _handicapTarget;
            set
            {
                if (Equals(value, _handicapTarget))
                {
                    return;
                }

                _handicapTarget = value;
                OnPropertyChanged();
            }
        }

        public Dock GadgetsDock
        {
            get => _gadgetsDock;
            set
            {
                if (Equals(value, _gadgetsDock))
                {
                    return;
                }

                _gadgetsDock = value;
                OnPropertyChanged();
            }
        }

        public ButtonsViewModel Buttons { get; } = new ButtonsViewModel();
        public GadgetsViewModel Gadgets { get; } = new GadgetsViewModel();
        public GeneralPalette Palette { get; } = new GeneralPalette();

        public BarViewModel(BarSettingsContract model)
        {
            Visage = model.Visage;
            GadgetsDock = model.GadgetsDock;
            SetLanguages(model);
            SetPalettes(model);
            SetButtons(model);
            SetGadgets(model);
            HandicapTarget = model.HandicapTarget;
        }

        /// <summary>
        /// Returns null after logging when no culture exists for the code; only
        /// CultureNotFoundException is caught here, so other exception types still propagate.
        /// </summary>
        private static CultureInfo TryCreateCultureInfo(string langCode)
        {
            try
            {
                return new CultureInfo(langCode);
            }
            catch (CultureNotFoundException e)
            {
                LoggerManager.Instance.Logger?.LogClientMsg(
                    typeof(BarViewModel),
                    LogCriteria.Type.IMO,
                    e,
                    $"Nepodarilo se vytvorit jazyk '{langCode ?? "(null)"}'");
            }

            return null;
        }

        /// <summary>
        /// Parses one order entry of the form name, optional *zoom, optional {maxWidth;maxHeight}.
        /// Example: "ZoomIn*1.5{40;}" gives name "ZoomIn", zoom 1.5, max width 40 and, because the
        /// height part is empty and TryParse fails on it, max height PositiveInfinity. Missing
        /// parts default to zoom 1 and unlimited size.
        /// </summary>
        private static ButtonInfo ParseButtonName(string buttonInfoString)
        {
            // The lazy name group gives way to the optional suffix groups, so "Home*2" splits into
            // "Home" and zoom 2; a suffix that does not fit, such as "Home*x", stays inside the
            // name, which then matches no element. The Regex is built anew on every call.
            Regex regex = new Regex(@"^(.*?)(\*([0-9]+(\.[0-9]+)?))?(\{([0-9]*);([0-9]*)\})?$",
                RegexOptions.IgnoreCase);
            Match match = regex.Match(buttonInfoString);

            // The fallback keeps the untrimmed input as the name, with default zoom and size.
            if (!match.Success)
            {
                return new ButtonInfo(buttonInfoString, 1, double.PositiveInfinity, double.PositiveInfinity);
            }

            string buttonName = match.Groups[1].Value.Trim();

            double zoom = 1;
            double maxWidth = double.PositiveInfinity;
            double maxHeight = double.PositiveInfinity;

            // Group 3 is the number after '*', groups 6 and 7 the width and height inside the
            // braces; the invariant culture makes '.' the decimal separator whatever the current
            // culture is.
            if (double.TryParse(match.Groups[3].Value, NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out double zoomDouble))
            {
                zoom = zoomDouble;
            }

            if (double.TryParse(match.Groups[6].Value, NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out double maxWidthDouble))
            {
                maxWidth = maxWidthDouble;
            }

            if (double.TryParse(match.Groups[7].Value, NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out double maxHeightDouble))
            {
                maxHeight = maxHeightDouble;
            }

            return new ButtonInfo(buttonName, zoom, maxWidth, maxHeight);
        }

        /// <summary>
        /// Visibility flags are copied as given, but a format is replaced only by a non-blank
        /// value, so the DateViewModel and TimeViewModel defaults stay otherwise.
        /// </summary>
        private void SetGadgets(BarSettingsContract model)
        {
            Gadgets.LanguageSelector.IsVisible = model.LanguageSelectorVisible;
            Gadgets.Date.IsVisible = model.DateGadgetVisible;
            Gadgets.Time.IsVisible = model.TimeGadgetVisible;
            Gadgets.ActiveLogo.IsVisible = model.LogoGadgetVisible;

            if (!string.IsNullOrWhiteSpace(model.DateGadgetFormat))
            {
                Gadgets.Date.Format = model.DateGadgetFormat;
            }

            if (!string.IsNullOrWhiteSpace(model.TimeGadgetFormat))
            {
                Gadgets.Time.Format = model.TimeGadgetFormat;
            }
        }

        /// <summary>
        /// SetOrder runs first, but the visibility assignments act on the same instances it put
        /// into Order, so the order of these steps does not change the result.
        /// </summary>
        private void SetButtons(BarSettingsContract model)
        {
            SetOrder(model.ButtonOrder);
            Buttons.Home.IsVisible = model.HomeButtonVisible;
            Buttons.Back.IsVisible = model.BackButtonVisible;
            Buttons.Up.IsVisible = model.UpButtonVisible;
            Buttons.Down.IsVisible = model.DownButtonVisible;
            Buttons.Forward.IsVisible = model.ForwardButtonVisible;
            Buttons.Reload.IsVisible = model.ReloadButtonVisible;
            Buttons.Power.IsVisible = model.PowerButtonVisible;
            Buttons.Keyboard.IsVisible = model.KeyboardButtonVisible;
            Buttons.ZoomIn.IsVisible = model.ZoomInButtonVisible;
            Buttons.ZoomOut.IsVisible = model.ZoomOutButtonVisible;
            Buttons.Screensaver.IsVisible = model.ScreensaverButtonVisible;
            Buttons.Handicap.IsVisible = model.HandicapButtonVisible;
        }

        /// <summary>
        /// Builds a new array on every call, so Buttons.Order always raises a change. Blank entries
        /// are skipped and unknown names dropped without error. A name listed twice puts the same
        /// instance into the array twice, and its Info ends up with the later entry's values;
        /// "blank" and "space" create a new element each time. Example: " Home , , zoom in*2, foo"
        /// yields Home with zoom 1 and ZoomIn with zoom 2.
        /// </summary>
        public void SetOrder(string order)
        {
            List<BarElementViewModel> controls = new List<BarElementViewModel>();
            order = string.IsNullOrWhiteSpace(order) ? DEF_BUTTON_ORDER : order;
            string[] elements = order.Split(',');

            foreach (string element in elements)
            {
                // Trim here only decides emptiness; ParseButtonName trims the name itself.
                if (string.IsNullOrWhiteSpace(element.Trim()))
                {
                    continue;
                }

                ButtonInfo button = ParseButtonName(element);
                BarElementViewModel buttonControl = GetViewModelByName(button.Name);

                if (buttonControl == null)
                {
                    continue;
                }

                buttonControl.Info = button;
                controls.Add(buttonControl);
            }

            Buttons.Order = controls.ToArray();
        }

        /// <summary>
        /// Case-insensitive lookup with aliases, for example "left" and "backward" both give Back.
        /// Button and gadget names return the shared instances from Buttons and Gadgets, spacer
        /// names return new objects, and anything else returns null.
        /// </summary>
        private BarElementViewModel GetViewModelByName(string buttonName)
        {
            buttonName = buttonName.ToLowerInvariant();

            switch (buttonName)
            {
                case "home":
                    return Buttons.Home;
                case "back":
                case "backward":
                case "left":
                    return Buttons.Back;
                case "forward":
                case "right":
                    return Buttons.Forward;
                case "up":
                    return Buttons.Up;
                case "down":
                    return Buttons.Down;
                case "reload":
                case "refresh":
                    return Buttons.Reload;
                case "power":
                case "shutdown":
                    return Buttons.Power;
                case "keyboard":
                    return Buttons.Keyboard;
                case "zoomin":
                case "zoom in":
                    return Buttons.ZoomIn;
                case "zoomout":
                case "zoom out":
                    return Buttons.ZoomOut;
                case "screensaver":
                    return Buttons.Screensaver;
                case "handicap":
                    return Buttons.Handicap;
                case "language":
                case "languages":
                case "languageselector":
                    return Gadgets.LanguageSelector;
                case "date":
                    return Gadgets.Date;
                case "time":
                    return Gadgets.Time;
                case "logo":
                    return Gadgets.ActiveLogo;
                case "blank":
                    return new BlankElementViewModel();
                case "empty":
                case "space":
                    return new SpaceElementViewModel();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Copies every palette color straight from the contract, with no validation or defaulting.
        /// </summary>
        private void SetPalettes(BarSettingsContract model)
        {
            Palette.Bar.Background = model.BarPaletteBackground;
            Palette.Bar.DecorativeLine = model.BarPaletteDecorativeLine;

            Palette.Button.Background.Normal = model.ButtonPaletteBackgroundNormal;
            Palette.Button.Background.Pressed = model.ButtonPaletteBackgroundPressed;
            Palette.Button.Background.Disabled = model.ButtonPaletteBackgroundDisabled;

            Palette.Button.Foreground.Normal = model.ButtonPaletteForegroundNormal;
            Palette.Button.Foreground.Pressed = model.ButtonPaletteForegroundPressed;
            Palette.Button.Foreground.Disabled = model.ButtonPaletteForegroundDisabled;

            Palette.Language.Symbol.Normal = model.LanguagePaletteSymbolNormal;
            Palette.Language.Symbol.Pressed = model.LanguagePaletteSymbolPressed;
            Palette.Language.Text.Normal = model.LanguagePaletteTextNormal;
            Palette.Language.Text.Pressed = model.LanguagePaletteTextPressed;

            Palette.Time.Number = model.TimePaletteNumber;
            Palette.Time.Separator = model.TimePaletteSeparator;
            Palette.Date.Number = model.DatePaletteNumber;
            Palette.Date.Separator = model.DatePaletteSeparator;

            Palette.ActiveLogo.Normal = model.LogoPaletteNormal;
            Palette.ActiveLogo.Active = model.LogoPaletteActive;
            Palette.ActiveLogo.Inactive = model.LogoPaletteInactive;
            Palette.ActiveLogo.Pressed = model.LogoPalettePressed;
        }

        /// <summary>
        /// Clear removes the current culture that LanguageSelectorViewModel adds in its own
        /// constructor, so only configured codes remain. Codes are trimmed and invalid ones
        /// skipped; with a null list or no valid code the list stays empty and SelectedLanguage
        /// becomes null.
        /// </summary>
        private void SetLanguages(BarSettingsContract model)
        {
            Gadgets.LanguageSelector.Languages.Clear();
            if (model.LanguageSelectorLanguages != null)
            {
                foreach (string langCode in model.LanguageSelectorLanguages)
                {
                    CultureInfo cultureInfo = TryCreateCultureInfo(langCode.Trim());

                    if (cultureInfo != null)
                    {
                        Gadgets.LanguageSelector.Languages.Add(cultureInfo);
                    }
                }
            }

            // Setting SelectedLanguage here schedules the selector's delayed Changed notification.
            Gadgets.LanguageSelector.SelectedLanguage = Gadgets.LanguageSelector.Languages.FirstOrDefault();
        }
    }

    /// <summary>
    /// An element with no state of its own; GetViewModelByName creates one for each "blank" entry,
    /// and it differs from SpaceElementViewModel only by type.
    /// </summary>
    internal class BlankElementViewModel : BarElementViewModel
    {
        public BlankElementViewModel()
        {
        }
    }
}
