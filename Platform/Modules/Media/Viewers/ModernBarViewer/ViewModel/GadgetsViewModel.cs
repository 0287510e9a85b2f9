namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using Common.Types;

    /// <summary>
    /// Viewmodel pro gadgety v bary.
    /// </summary>
    public class GadgetsViewModel : ViewModelBase
    {
        /// <summary>
        /// Viewmodel pro výběr jazyka.
        /// </summary>
        public LanguageSelectorViewModel LanguageSelector { get; } = new LanguageSelectorViewModel();

        /// <summary>
        /// Viewmodel pro zobrazení času.
        /// </summary>
        public TimeViewModel Time { get; } = new TimeViewModel();

        /// <summary>
        /// Viewmodel pro zobrazení data.
        /// </summary>
        public DateViewModel Date { get; } = new DateViewModel();

        /// <summary>
        /// Viewmodel pro zobrazení loga aktivity.
        /// </summary>
        public ActiveLogoViewModel ActiveLogo { get; } = new ActiveLogoViewModel();
    }
}
