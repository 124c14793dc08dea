/*
 * Fills a ribbon gallery with the brushes found on the static properties of the WPF Brushes class,
 * one item per brush, labelled with the property's name and shown through a shared item template.
 * Once filled, the second entry becomes the current one.
 */
using System;

using System.Reflection;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Autodesk.Windows;

namespace CyroVia
{
    public class ColorGallery : RibbonGallery
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);
            base.ItemTemplate = Module.Resources["ColorGalleryItemTemplate"] as DataTemplate;

            System.Type type = typeof(Brushes);
            foreach (PropertyInfo info in type.GetProperties())
            {
                MethodInfo method = info.GetGetMethod();
                // Static getters take a null target, and any property whose value is not a Brush
                // is skipped.
                Brush brush = method.Invoke(null, null) as Brush;
                if (brush != null)
                {
                    ColorItem item = new ColorItem();
                    item.Text = info.Name;
                    item.Brush = brush;
                    base.Items.Add(item);
                }
            }

            // By default, select the second color rather than the first
            if (Items.Count > 1)
                base.Current = Items[1];
        }
    }

    class ColorItem : RibbonItem
    {
        public Brush Brush
        {
            get { return mBrush; }
            set
            {
                // The same brush reference leaves the value alone and raises no change
                // notification.
                if (this.mBrush == value)
                    return;
                mBrush = value;
                NotifyPropertyChanged("Brush");
            }
        }

        private Brush mBrush;
    }
}
