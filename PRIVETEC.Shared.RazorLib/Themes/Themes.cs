/*
 * Defines the light and dark MudBlazor themes as shared static instances. Both keep the same
 * primary, secondary and tertiary colors and a 300px left drawer, so switching between them leaves
 * the brand colors and the drawer width unchanged.
 */
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Themes
{
    public static class Themes
    {
        /// <summary>
        /// Overrides only the brand colors and the app bar; every other palette entry keeps
        /// MudBlazor's default light value.
        /// </summary>
        public static MudTheme LightTheme = new()
        {
            Palette = new Palette
            {
                Primary = "#00A38D",
                Secondary = "#0067A7",
                Tertiary = "#F75A00",
                AppbarBackground = "#424242ff",
                AppbarText = "rgba(255,255,255, 0.70)"
            },
            LayoutProperties = new LayoutProperties
            {
                DrawerWidthLeft = "300px",
            }
        };

        /// <summary>
        /// Sets the backgrounds, surfaces and drawer to dark values, and sets text, icons, actions,
        /// dividers and lines to white at varying opacity, for example primary text at 0.70 and
        /// secondary text at 0.50.
        /// </summary>
        public static MudTheme DarkTheme = new()
        {
            Palette = new Palette
            {
                Primary = "#00A38D",
                Secondary = "#0067A7",
                Tertiary = "#F75A00",
                Black = "#27272f",
                Background = "#32333d",
                BackgroundGrey = "#27272f",
                Surface = "#373740",
                DrawerBackground = "#27272f",
                DrawerText = "rgba(255,255,255, 0.50)",
                DrawerIcon = "rgba(255,255,255, 0.50)",
                AppbarBackground = "#27272f",
                AppbarText = "rgba(255,255,255, 0.70)",
                TextPrimary = "rgba(255,255,255, 0.70)",
                TextSecondary = "rgba(255,255,255, 0.50)",
                ActionDefault = "#adadb1",
                ActionDisabled = "rgba(255,255,255, 0.26)",
                ActionDisabledBackground = "rgba(255,255,255, 0.12)",
                Divider = "rgba(255,255,255, 0.12)",
                DividerLight = "rgba(255,255,255, 0.06)",
                TableLines = "rgba(255,255,255, 0.12)",
                LinesDefault = "rgba(255,255,255, 0.12)",
                LinesInputs = "rgba(255,255,255, 0.3)",
                TextDisabled = "rgba(255,255,255, 0.2)"
            },
            LayoutProperties = new LayoutProperties
            {
                DrawerWidthLeft = "300px",
            }
        };
    }
}
