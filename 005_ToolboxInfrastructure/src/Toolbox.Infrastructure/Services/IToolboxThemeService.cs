/*
 * Lists theme names, loads a theme by name or the preferred one, and reports the current name.
 */
using System.Collections.Generic;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxThemeService
    {
        IEnumerable<string> GetAvailableThemes();

        void LoadTheme(string themeName);

        void LoadPreferredTheme();

        string CurrentThemeName { get; }
    }
}
