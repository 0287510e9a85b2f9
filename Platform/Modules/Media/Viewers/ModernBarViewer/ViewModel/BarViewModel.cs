/*
 * Builds the bar's view-model tree from a BarSettingsContract. The constructor copies visage and
 * dock, then fills the language selector, the palette, the buttons and the gadgets from the model.
 * Button order comes from a comma-separated string whose entries each name a button, gadget, blank
 * or space, optionally followed by a scale and a size limit. SetOrder parses these entries into
 * ButtonInfo records, attaches each record to the matching element view model and publishes the
 * result as Buttons.Order. Buttons, Gadgets and Palette are created with the object and never
 * replaced, so bindings to them stay valid while their contents change.
 */
namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Controls;
    using Common;
    using Common.Types;
    using Common.Utils;
    using Configuration;
    using Configuration.Types.Log;
    using Model;
    using Model.Palettes;
    using Enums;

    /// <summary>
    /// Viewmodel bary.
    /// </summary>
    public class BarViewModel : ViewModelBase
    {
        /// <summary>
        /// Fallback order used by SetOrder when the configured order is blank; every name in it is
        /// recognized by GetViewModelByName, and it lists no gadgets, blanks or spaces.
        /// </summary>
        public const string DEF_BUTTON_ORDER = "Home, Back, Up, Down, Forward, Reload, Power, Keyboard, ZoomIn, ZoomOut, Screensaver, Handicap";
        /// <summary>
        /// These are defaults only until the constructor copies the model's visage and dock.
        /// </summary>
        private Dock _gadgetsDock = Dock.Top;
        private string _handicapTarget;
        private BarVisage _visage = BarVisage.OneRowFlexi;

        /// <summary>
        /// Vizáž.
        /// </summary>
        public BarVisage Visage
        {
            get { return _visage; }
            set
            {
                // An unchanged value returns early, so PropertyChanged is raised only on a real
                // change; HandicapTarget and GadgetsDock follow the same pattern.
                if (Equals(value, _visage))
                {
                    return;
                }

                _visage = value;
                OnPropertyChanged(nameof(Visage));
            }
        }

        /// <summary>
        /// Viewmodel tlačítek.
        /// </summary>
        public ButtonsViewModel Buttons { get; } = new ButtonsViewModel();

        /// <summary>
        /// Target handikepu
        /// </summary>
        public string HandicapTarget
        {
            get { return _handicapTarget; }
            set
            {
                if (Equals(value, _handicapTarget))
                {
                    return;
                }

                _handicapTarget = value;
                OnPropertyChanged(nameof(HandicapTarget));
            }
        }

        /// <summary>
        /// Viewmodel gadgetů.
        /// </summary>
        public GadgetsViewModel Gadgets { get; } = new GadgetsViewModel();

        /// <summary>
        /// Viewmodel palety.
        /// </summary>
        public GeneralPalette Palette { get; } = new GeneralPalette();

        /// <summary>
        /// Umístění gadgetů
        /// </summary>
        public Dock GadgetsDock
        {
            get { return this._gadgetsDock; }
            set
            {
                if (Equals(value, _gadgetsDock))
                {
                    return;
                }

                this._gadgetsDock = value;
                OnPropertyChanged(nameof(GadgetsDock));
            }
        }

        /// <summary>
        /// Konstruktor viewmodelu.
        /// </summary>
        /// <param name="model">Model konfigurace, ke kterému se toto viewmodel přiřadí. Z této konfigurace se plní tento viewmodel.</param>
        public BarViewModel(BarSettingsContract model)
        {
            // The model must not be null, since every step reads from it. SetButtons runs before
            // SetGadgets, but the visibility and formats set in SetGadgets do not depend on the
            // order string.
            Visage = model.Visage;
            GadgetsDock = model.GadgetsDock;
            SetLanguages(model);
            SetPalettes(model);
            SetButtons(model);
            SetGadgets(model);
            HandicapTarget = model.HandicapTarget;
        }

        /// <summary>
        /// Vytvoří <see cref="CultureInfo"/> podle daného jazykového kódu.
        /// </summary>
        /// <param name="langCode">Jazykový kód.</param>
        /// <returns>Nalezený jazyk. <code>null</code> pokud se nepodaří základě zadané hodnoty najít žádný jazyk.</returns>
        private static CultureInfo TryCreateCultureInfo(string langCode)
        {
            try
            {
                return new CultureInfo(langCode);
            }
            catch (CultureNotFoundException e)
            {
                // The failure is logged only when a logger exists; either way the null result
                // tells the caller to skip this code.
                LoggerManager.Instance.Logger?.LogClientMsg(typeof(BarViewModel), LogCriteria.Type.Error, e,
                    $"Nepodarilo se vytvorit jazyk '{langCode ?? "(null)"}'");
            }

            return null;
        }

        /// <summary>
        /// Rozparsuje název tlačítka a nastaví všechny jeho potřebné property a vrátí výsledek.
        /// </summary>
        /// <param name="buttonInfoString">Jméno tlačítka.</param>
        /// <returns>Rozparsované hodnoty.</returns>
        private static ButtonInfo ParseButtonName(string buttonInfoString)
        {
            // Group 1 is the name, matched lazily so the optional suffixes can match. Group 3 is
            // the scale after '*', made of digits with an optional fractional part. Groups 6 and 7
            // are the numbers inside '{...;...}', and either may be empty. Example:
            // 'Home*1.5{40;60}' gives name Home, scale 1.5, group 6 = 40 and group 7 = 60.
            Regex regex = new Regex(
                @"^(.*?)(\*([0-9]+(\.[0-9]+)?))?(\{([0-9]*);([0-9]*)\})?$",
                RegexOptions.IgnoreCase);
            Match match = regex.Match(buttonInfoString);

            // The pattern fails when the entry holds a line break before its end, since '.' does
            // not match it; the raw string then becomes the name, with scale 1 and no limits.
            if (!match.Success)
            {
                return new ButtonInfo(
                    buttonInfoString,
                    1,
                    double.PositiveInfinity,
                    double.PositiveInfinity
                );
            }

            // Suffixes count only at the very end of the entry. ' Home*2' becomes Home with scale
            // 2, but in 'Home*2 ' or 'Home* 2' the suffix falls into group 1, giving the unknown
            // names 'Home*2' and 'Home* 2', which SetOrder drops.
            string name = match.Groups[1].Value.Trim();
            double scale = 1;
            double maxWidth = double.PositiveInfinity;
            double maxHeight = double.PositiveInfinity;
            // An absent group is an empty string, so TryParse fails and the default stays. For
            // example, 'Back{;50}' keeps scale 1 and infinite height and sets only the width to
            // 50.
            if (double.TryParse(match.Groups[3].Value, NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out double parseResult))
            {
                scale = parseResult;
            }
            // Group 6, the first number in the braces, is the height and group 7 the width;
            // ButtonInfo receives them as height, then width.
            if (double.TryParse(match.Groups[6].Value, NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out parseResult))
            {
                maxHeight = parseResult;
            }
            if (double.TryParse(match.Groups[7].Value, NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out parseResult))
            {
                maxWidth = parseResult;
            }

            return new ButtonInfo(
                name,
                scale,
                maxHeight,
                maxWidth
            );
        }

        /// <summary>
        /// Nastaví informace o gadgetech.
        /// </summary>
        /// <param name="model">Model.</param>
        private void SetGadgets(BarSettingsContract model)
        {
            // Visibility flags are copied as given. Formats replace the 'dd.MM.' and 'HH:mm'
            // defaults only when non-blank, so a blank setting keeps the default.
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
        /// Nastaví informace o tlačítkách a jejich pořadí.
        /// </summary>
        /// <param name="model">Model.</param>
        private void SetButtons(BarSettingsContract model)
        {
            // Visibility is set on every button whether or not the order lists it; a button left
            // out of the order is still absent from Buttons.Order.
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
        /// Nastaví pořadí tlačítek.
        /// </summary>
        /// <param name="order">Pořadí.</param>
        public void SetOrder(string order)
        {
            // A new list is built on each call, so the published array always differs by reference
            // and Order always raises PropertyChanged.
            List<BarElementViewModel> result = new List<BarElementViewModel>();
            order = string.IsNullOrWhiteSpace(order) ? DEF_BUTTON_ORDER : order;
            string[] split = order.Split(',');
            foreach (string buttonInfoStr in split)
            {
                // Empty entries, such as the one between ',,', are skipped. The untrimmed entry is
                // passed on, because ParseButtonName trims the name itself.
                if (!string.IsNullOrWhiteSpace(buttonInfoStr.Trim()))
                {
                    ButtonInfo buttonInfo = ParseButtonName(buttonInfoStr);
                    BarElementViewModel buttonInfoViewModel = GetViewModelByName(buttonInfo.Name);
                    // Unrecognized names are dropped silently. A named button listed twice appears
                    // twice in Order as the same instance, and the later entry overwrites its
                    // Info: 'Home*2, Home' leaves both positions with scale 1.
                    if (buttonInfoViewModel != null)
                    {
                        buttonInfoViewModel.Info = buttonInfo;
                        result.Add(buttonInfoViewModel);
                    }
                }
            }

            Buttons.Order = result.ToArray();
        }

        /// <summary>
        /// Nalezne viewmodel s daným názvem.
        /// </summary>
        /// <param name="buttonName">Napsané jméno.</param>
        /// <returns>Nalezený viewmodel. <code>null</code> pokud se nepodaří najít nic.</returns>
        private BarElementViewModel GetViewModelByName(string buttonName)
        {
            // Lowercasing makes the match case-insensitive. Interior spaces are kept, so 'Zoom In'
            // matches but 'Zoom  In' with two spaces does not.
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
                // Blank and space entries create a new view model for each occurrence, so each
                // gets its own Info, unlike the shared buttons and gadgets.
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
        /// Nastaví barvy bary.
        /// </summary>
        /// <param name="model">Model z ktereho se tahaji informace o barvach.</param>
        private void SetPalettes(BarSettingsContract model)
        {
            // Colors are copied one by one into the shared palette objects without checks, so
            // whatever the model holds is handed to the palette setters.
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
        /// Nastaví informace o jazyce.
        /// </summary>
        /// <param name="model">Model.</param>
        private void SetLanguages(BarSettingsContract model)
        {
            // Clearing first removes the current culture that LanguageSelectorViewModel adds in
            // its constructor, so only configured languages remain; a null list leaves the
            // collection empty.
            Gadgets.LanguageSelector.Languages.Clear();
            if (model.LanguageSelectorLanguages != null)
            {
                foreach (string language in model.LanguageSelectorLanguages)
                {
                    // Codes are trimmed, so ' en' is accepted; codes that match no culture are
                    // logged and left out.
                    CultureInfo cultureInfo = TryCreateCultureInfo(language.Trim());
                    if (cultureInfo != null)
                    {
                        Gadgets.LanguageSelector.Languages.Add(cultureInfo);
                    }
                }
            }

            // With no valid language, SelectedLanguage becomes null. A different selection makes
            // LanguageSelectorViewModel run its Changed command after CHANGED_DELAY; if the first
            // language equals the one already selected, the setter returns and nothing is
            // scheduled.
            Gadgets.LanguageSelector.SelectedLanguage = Gadgets.LanguageSelector.Languages.FirstOrDefault();
        }
    }
}
