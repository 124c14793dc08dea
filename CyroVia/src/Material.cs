/*
 * Defines a notifying material, holding a name and a preview image, and a collection of materials
 * that tracks a current item. The collection picks its first added material as current when none
 * is set. It raises its own notification when Current changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace CyroVia
{
    public class Material : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// The empty delegate keeps the event non-null, so NotifyPropertyChanged can invoke it
        /// without a check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        public string Name
        {
            get { return this.msName; }
            set
            {
                // A change is detected by reference, not by string content.
                if (Object.ReferenceEquals(this.msName, value))
                    return;
                this.msName = value;
                this.NotifyPropertyChanged("Name");
            }
        }

        public ImageSource Preview
        {
            get { return this.mPreview; }
            set
            {
                if (Object.ReferenceEquals(this.mPreview, value))
                    return;
                this.mPreview = value;
                this.NotifyPropertyChanged("Preview");
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string msName;

        private ImageSource mPreview;
    }

    public class MaterialCollection : ObservableCollection<Material>
    {
        protected override event PropertyChangedEventHandler PropertyChanged = delegate { };

        public Material Current
        {
            get { return this.mCurrent; }
            set
            {
                if (Object.ReferenceEquals(this.mCurrent, value))
                    return;
                this.mCurrent = value;
                this.NotifyPropertyChanged("Current");
            }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // This only fills an empty Current: after Add(a) and then Add(b), Current is a. A
            // reset such as Clear carries no new items and leaves Current as it was, and so does
            // removing the current material.
            if (this.Current == null && e.NewItems != null && e.NewItems.Count > 0)
                this.Current = (Material)e.NewItems[0];

        }

        private void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private Material mCurrent;
    }
}
