/*
 * Defines the two MudBlazor themes the app can switch between. Both share the same primary (teal),
 * secondary (blue) and tertiary (orange) colours and the same 300px left drawer. Each theme sets
 * only PaletteLight and LayoutProperties.
 */
using MudBlazor.Utilities;

namespace PRIVETEC.Shared.RazorLib;

public static class CustomThemes
{
    /// <summary>
    /// These are public static fields that are not readonly. Changing a property on one of them
    /// changes the theme for every consumer in the process.
    /// </summary>
    public static MudTheme LightTheme = new()
    {
        PaletteLight = new PaletteLight
        {
            Primary = new MudColor("#00A38D"),
            Secondary = new MudColor("#0067A7"),
            Tertiary = new MudColor("#F75A00"),
            AppbarBackground = new MudColor("#424242ff"),
            AppbarText = new MudColor("rgba(255,255,255, 0.70)"),
        },
        LayoutProperties = new()
        {
            DrawerWidthLeft = "300px"
        }
    };

    /// <summary>
    /// The surfaces run from darkest to lightest: drawer, app bar and BackgroundGray use #27272f,
    /// the page background uses #32333d, and Surface uses #373740. Text and lines use white with
    /// reduced alpha: 0.70 for primary text, 0.50 for secondary text, and 0.12 for dividers.
    /// </summary>
    public static MudTheme DarkTheme = new()
    {
        PaletteLight = new PaletteLight
        {
            Primary = new MudColor("#00A38D"),
            Secondary = new MudColor("#0067A7"),
            Tertiary = new MudColor("#F75A00"),
            Black = new MudColor("#27272f"),
            Background = new MudColor("#32333d"),
            BackgroundGray = new MudColor("#27272f"),
            Surface = new MudColor("#373740"),
            DrawerBackground = new MudColor("#27272f"),
            DrawerText = new MudColor("rgba(255,255,255, 0.50)"),
            DrawerIcon = new MudColor("rgba(255,255,255, 0.50)"),
            AppbarBackground = new MudColor("#27272f"),
            AppbarText = new MudColor("rgba(255,255,255, 0.70)"),
            TextPrimary = new MudColor("rgba(255,255,255, 0.70)"),
            TextSecondary = new MudColor("rgba(255,255,255, 0.50)"),
            ActionDefault = new MudColor("#adadb1"),
            ActionDisabled = new MudColor("rgba(255,255,255, 0.26)"),
            ActionDisabledBackground = new MudColor("rgba(255,255,255, 0.12)"),
            Divider = new MudColor("rgba(255,255,255, 0.12)"),
            DividerLight = new MudColor("rgba(255,255,255, 0.06)"),
            TableLines = new MudColor("rgba(255,255,255, 0.12)"),
            LinesDefault = new MudColor("rgba(255,255,255, 0.12)"),
            LinesInputs = new MudColor("rgba(255,255,255, 0.3)"),
            TextDisabled = new MudColor("rgba(255,255,255, 0.2)"),
        },
        LayoutProperties = new LayoutProperties()
        {
            DrawerWidthLeft = "300px"
        }
    };
}
