/*
 * Defines a dependency object with a single string Name property, registered when the type loads.
 */
using System.Windows;

namespace CyroVia
{
    //
    // Sample object using dependency properties
    //
    public class Style : DependencyObject
    {
        static Style()
        {
            // The default is null. The flags request remeasure and rearrange of the owner and its
            // parent on change, and let the value inherit down to descendant elements.
            NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(Style),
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
