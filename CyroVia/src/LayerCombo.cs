/*
 * Provides a ribbon combo that lists a fixed set of eight sample layers, each carrying off, frozen
 * and locked flags. On initialization the layers are built and the combo's items are bound to that
 * collection. Its current selection is bound to the combo's own CurrentLayer property, which
 * starts on the first layer.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

using Autodesk.Windows;

namespace CyroVia
{
    public class LayerCombo : RibbonCombo
    {
        protected override void OnInitialized(object sender, EventArgs e)
        {
            base.OnInitialized(sender, e);

            // create a list of new RibbonItems of your choice
            RefreshList();

            Binding itemsBinding = new Binding();
            itemsBinding.Source = mLayers;
            base.ItemsBinding = itemsBinding;

            // Binding to this object's CurrentLayer lets the selection follow that property, which
            // raises a notification on each real change.
            Binding currentBinding = new Binding();
            currentBinding.Source = this;
            currentBinding.Path = new System.Windows.PropertyPath("CurrentLayer");
            base.CurrentBinding = currentBinding;
        }

        public LayerComboItem CurrentLayer
        {
            get { return mCurrentLayer; }
            set
            {
                // Only a different instance counts as a change; assigning the same item raises
                // nothing.
                if (Object.ReferenceEquals(mCurrentLayer, value))
                    return;
                mCurrentLayer = value;
                NotifyPropertyChanged("CurrentLayer");
            }
        }

        protected override void OnCurrentChanged(RibbonPropertyChangedEventArgs args)
        {
            base.OnCurrentChanged(args);
        }

        private void RefreshList()
        {
            AddLayer("Layer1", true, false, false);
            AddLayer("Layer2", false, false, false);
            AddLayer("Layer3", true, false, false);
            AddLayer("Layer4", false, true, false);
            AddLayer("Layer5", false, true, true);
            AddLayer("Layer6", true, true, false);
            AddLayer("Layer7", true, true, true);
            AddLayer("Layer8", false, false, false);

            // Select the first layer in the list. This is just to get a sensible default.

            CurrentLayer = mLayers[0];
        }

        private void AddLayer(string name, bool isOff, bool isFrozen, bool isLocked)
        {
            LayerComboItem item = new LayerComboItem();
            item.Name = name;
            item.IsOff = isOff;
            item.IsFrozen = isFrozen;
            item.IsLocked = isLocked;
            // The first call creates the collection, and later calls append to it in call order.
            if (mLayers == null)
                mLayers = new ObservableCollection<LayerComboItem>();
            mLayers.Add(item);
        }

        private ObservableCollection<LayerComboItem> mLayers;
        private LayerComboItem mCurrentLayer;
    }

    /// <summary>
    /// A layer entry whose flag setters raise a notification only when the value actually changes,
    /// so listeners see one notification per real change.
    /// </summary>
    public class LayerComboItem : RibbonItem
    {
        public bool IsOff
        {
            get { return mbIsOff; }
            set
            {
                if (mbIsOff == value)
                    return;
                mbIsOff = value;
                NotifyPropertyChanged("IsOff");
            }
        }

        public bool IsFrozen
        {
            get { return mbIsFrozen; }
            set
            {
                if (mbIsFrozen == value)
                    return;
                mbIsFrozen = value;
                NotifyPropertyChanged("IsFrozen");
            }
        }

        public bool IsLocked
        {
            get { return mbIsLocked; }
            set
            {
                if (mbIsLocked == value)
                    return;
                mbIsLocked = value;
                NotifyPropertyChanged("IsLocked");
            }
        }

        private bool mbIsOff;
        private bool mbIsFrozen;
        private bool mbIsLocked;
    }
}
