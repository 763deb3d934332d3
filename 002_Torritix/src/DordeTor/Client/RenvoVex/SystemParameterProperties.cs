/*
 * Defines an attached boolean WPF property named HighContrast, with the static getter and setter
 * pair WPF uses to read and set it on any element.
 */
using System.Windows;

namespace Torritix.DordeTor.Client.RenvoVex
{
    public static class SystemParameterProperties
    {
        /// <summary>
        /// Inherits is set, so a value set on an element flows down to its descendants unless one
        /// sets its own; the unset default is false.
        /// </summary>
        public static readonly DependencyProperty HighContrastProperty =
            DependencyProperty.RegisterAttached("HighContrast", typeof(bool), typeof(SystemParameterProperties),
                new FrameworkPropertyMetadata
                {
                    Inherits = true                 
                });

        public static bool GetHighContrast(DependencyObject obj)
        {
            return (bool)obj.GetValue(HighContrastProperty);
        }

        public static void SetHighContrast(DependencyObject obj, bool value)
        {
            obj.SetValue(HighContrastProperty, value);
        }
    }
}
