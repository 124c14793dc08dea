using Autodesk.Windows;

namespace CyroVia
{
    public class JanusRibbonCombo : RibbonCombo
    {
        public JanusRibbonCombo()
        : base()
        {
            base.SelectionBoxItemTemplate = Module.Resources["ComboSelectionBoxItemTemplate"] as System.Windows.DataTemplate;
        }

        protected override void OnCurrentChanging(RibbonPropertyChangingEventArgs args)
        {
            // An item with the id ID_Invalid is rejected by keeping the current value.
            RibbonItem item = args.NewValue as RibbonItem;
            if(item != null && item.Id == "ID_Invalid")
            {
                // force new value to be current value, in effect discarding the invalid data entry
                args.NewValue = Current;
            }
        }
    }
}
