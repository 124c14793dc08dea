/*
 * Defines a dependency object holding one string Name dependency property, registered once in the
 * static constructor.
 */
using System.Windows;

namespace CyroVia
{
    //
    // Sample object using dependency properties
    //
    public class TextStyle : DependencyObject
    {
        static TextStyle()
        {
            // With no value set, Name reads null. A change requests measure and arrange of the
            // owner and its parent, and the value is inherited down the element tree.
            NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(TextStyle),
                new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsArrange |
                FrameworkPropertyMetadataOptions.AffectsMeasure |
                FrameworkPropertyMetadataOptions.AffectsParentArrange |
                FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                FrameworkPropertyMetadataOptions.Inherits));
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public static readonly DependencyProperty NameProperty;
    }
}
