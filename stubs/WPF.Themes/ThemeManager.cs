// Stand-in for the WPF Themes library, which no registry serves: it holds one plain theme
// dictionary and makes it the application's merged resources.
using System;
using System.Windows;

namespace WPF.Themes
{
    public static class ThemeManager
    {
        /// <summary>
        /// The names of the theme dictionaries held under Themes/.
        /// </summary>
        public static string[] GetThemes()
        {
            return new string[] { "Plain" };
        }

        public static void ApplyTheme(Application app, string theme)
        {
            ResourceDictionary dictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/WPF.Themes;component/Themes/" + theme + ".xaml", UriKind.Relative));

            app.Resources.MergedDictionaries.Clear();
            app.Resources.MergedDictionaries.Add(dictionary);
        }
    }
}
