// Stand-in for the ribbon framework (AdWindows): the ribbon's item model. Plain classes that hold
// their data and tell of changes; only the members that CyroVia and Janusribbon use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Autodesk.Windows
{
    public class RibbonItem : INotifyPropertyChanged, ICloneable, ISupportInitialize
    {
        string msCookie;
        object mToolTip;
        bool mbIsEnabled = true, mbIsVisible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Id, Text, Name, Description and the other auto-properties raise no PropertyChanged in
        /// this stub. The real ribbon item's setters notify bindings when these values change, so a
        /// bound view here does not follow them.
        /// </summary>
        public string Id { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
        public Uri HelpSource { get; set; }
        public string HelpTopic { get; set; }
        // images, templates and bindings are kept as plain objects, so the item model loads without WPF
        public object Image { get; set; }
        public object LargeImage { get; set; }
        public bool IsInitialized { get; private set; }
        public bool ShowText { get; set; } = true;
        public bool ShowImage { get; set; } = true;
        public double Width { get; set; } = double.NaN;
        public double MinWidth { get; set; }
        public RibbonItemSize Size { get; set; }
        public RibbonItemResizeStyles ResizeStyle { get; set; }

        /// <summary>Names the item in saved states; the Id unless set.</summary>
        public string Cookie
        {
            get { return msCookie ?? Id; }
            set { msCookie = value; }
        }

        public object ToolTip
        {
            get { return mToolTip; }
            set { mToolTip = value; NotifyPropertyChanged("ToolTip"); }
        }

        public virtual bool IsEnabled
        {
            get { return mbIsEnabled; }
            set { if (mbIsEnabled != value) { mbIsEnabled = value; NotifyPropertyChanged("IsEnabled"); } }
        }

        public bool IsVisible
        {
            get { return mbIsVisible; }
            set { if (mbIsVisible != value) { mbIsVisible = value; NotifyPropertyChanged("IsVisible"); } }
        }

        /// <summary>Turns a UriKey tooltip into the keyed object of the XAML file it names.</summary>
        public void ResolveToolTip()
        {
            UriKey key = mToolTip as UriKey;
            if (key != null)
                ToolTip = ((ResourceDictionary)XamlReader.Load(System.Xml.XmlReader.Create(key.Uri.LocalPath)))[key.Key];
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            IsInitialized = true;
            OnInitialized(this, EventArgs.Empty);
        }

        protected virtual void OnInitialized(object sender, EventArgs e) { }
    }

    public class RibbonItemCollection : ObservableCollection<RibbonItem> { }
    public class RibbonCommandItemCollection : ObservableCollection<RibbonCommandItem> { }

    public class RibbonCommandItem : RibbonItem
    {
        bool mbIsActive, mbIsChecked;

        public object CommandParameter { get; set; }
        /// <summary>Runs the item; ComponentManager.CommandHandler when none is set.</summary>
        public ICommand CommandHandler { get; set; }
        public bool IsCheckable { get; set; }

        public bool IsActive
        {
            get { return mbIsActive; }
            set { mbIsActive = value; NotifyPropertyChanged("IsActive"); }
        }

        public bool IsChecked
        {
            get { return mbIsChecked; }
            set { mbIsChecked = value; NotifyPropertyChanged("IsChecked"); }
        }

        /// <summary>What a click does: the item's handler, or the global one, runs with the item.</summary>
        public void Execute()
        {
            ICommand handler = CommandHandler ?? ComponentManager.CommandHandler;
            if (handler != null && handler.CanExecute(this))
                handler.Execute(this);
        }
    }

    public class RibbonButton : RibbonCommandItem { }
    public class RibbonToggleButton : RibbonButton { }
    public enum RibbonItemSize { Standard, Large }

    [Flags]
    public enum RibbonItemResizeStyles { None = 0, HideText = 1, ResizeWidth = 2, Collapse = 4 }

    public enum RibbonSeparatorStyle { Line, Spacer, Invisible }

    public enum RibbonSplitButtonListStyle { List, Icon, IconText, Descriptive }

    public enum RibbonImageSize { Standard, Large }

    public class RibbonSeparator : RibbonItem
    {
        public RibbonSeparatorStyle SeparatorStyle { get; set; }
    }
    public class RibbonRowBreak : RibbonItem { }
    public class RibbonPanelBreak : RibbonItem { }
    public class RibbonLabel : RibbonItem { }

    [ContentProperty("Items")]
    public class RibbonMenuItem : RibbonCommandItem
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    /// <summary>A button with a drop-down list; when synchronized it shows the current item.</summary>
    [ContentProperty("Items")]
    public class RibbonListButton : RibbonButton
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public bool IsSplit { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; }
        public RibbonItem Current { get; set; }
    }

    public class RibbonMenuButton : RibbonListButton { }

    public class RibbonSplitButton : RibbonListButton
    {
        public RibbonSplitButtonListStyle ListStyle { get; set; }
        public RibbonImageSize ListImageSize { get; set; }
    }
    public class RibbonChecklistButton : RibbonListButton { }

    public class RibbonPropertyChangingEventArgs : EventArgs
    {
        public RibbonPropertyChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public class RibbonPropertyChangedEventArgs : EventArgs
    {
        public RibbonPropertyChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    /// <summary>A combo box: its current item and, when editable, its text pass through the hooks.</summary>
    public class RibbonCombo : RibbonCommandItem
    {
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
        object mCurrent;
        string msEditableText;

        public object SelectionBoxItemTemplate { get; set; }
        public object ItemsBinding { get; set; }
        public object CurrentBinding { get; set; }
        public bool IsEditable { get; set; }

        public object Current
        {
            get { return mCurrent; }
            set
            {
                var changing = new RibbonPropertyChangingEventArgs(mCurrent, value);
                OnCurrentChanging(changing);
                if (Equals(mCurrent, changing.NewValue))
                    return;
                object old = mCurrent;
                mCurrent = changing.NewValue;
                NotifyPropertyChanged("Current");
                OnCurrentChanged(new RibbonPropertyChangedEventArgs(old, mCurrent));
            }
        }

        public string EditableText
        {
            get { return msEditableText; }
            set
            {
                var changing = new RibbonPropertyChangingEventArgs(msEditableText, value);
                OnEditableTextChanging(changing);
                msEditableText = (string)changing.NewValue;
                NotifyPropertyChanged("EditableText");
            }
        }

        protected virtual void OnCurrentChanging(RibbonPropertyChangingEventArgs args) { }
        protected virtual void OnCurrentChanged(RibbonPropertyChangedEventArgs args) { }
        protected virtual void OnEditableTextChanging(RibbonPropertyChangingEventArgs e) { }
    }

    public class RibbonGallery : RibbonCombo
    {
        public object ItemTemplate { get; set; }
    }

    /// <summary>A text box whose value is kept as an object and shown as text.</summary>
    public class RibbonTextBox : RibbonCommandItem
    {
        object mValue;

        public object Value
        {
            get { return mValue; }
            set { mValue = value; NotifyPropertyChanged("Value"); }
        }

        public string TextValue
        {
            get { return ConvertToString(mValue); }
            set { Value = ConvertFromString(value); }
        }

        protected virtual string ConvertToString(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected virtual object ConvertFromString(string source)
        {
            return source;
        }
    }

    /// <summary>A spinner: its value steps by Change and is kept within Minimum and Maximum.</summary>
    public class RibbonSpinner : RibbonItem
    {
        object mValue;

        public object Minimum { get; set; }
        public object Maximum { get; set; }
        public object Change { get; set; }

        public object Value
        {
            get { return mValue; }
            set { mValue = ValidateValue(value); NotifyPropertyChanged("Value"); }
        }

        public string TextValue
        {
            get { return ConvertToString(mValue, CultureInfo.CurrentCulture); }
            set { Value = ConvertFromString(value, CultureInfo.CurrentCulture); }
        }

        public void SpinUp() { Value = Spin(mValue, true); }
        public void SpinDown() { Value = Spin(mValue, false); }

        protected virtual object Spin(object value, bool up) { return value; }
        protected virtual object ValidateValue(object value) { return value; }

        protected virtual string ConvertToString(object value, CultureInfo info)
        {
            return Convert.ToString(value, info);
        }

        protected virtual object ConvertFromString(string stringValue, CultureInfo info)
        {
            return stringValue;
        }
    }

    /// <summary>Hosts a native window that the subclass builds and destroys.</summary>
    public class RibbonHwnd : RibbonItem
    {
        HandleRef mWindow;

        public IntPtr Handle { get { return mWindow.Handle; } }

        public void BuildWindow(IntPtr parent)
        {
            mWindow = BuildWindowCore(new HandleRef(this, parent));
        }

        public void DestroyWindow()
        {
            DestroyWindowCore(mWindow);
            mWindow = new HandleRef();
        }

        protected virtual HandleRef BuildWindowCore(HandleRef parent) { return new HandleRef(); }
        protected virtual void DestroyWindowCore(HandleRef window) { }
    }

    /// <summary>Hosts a Windows Forms control that the subclass creates on first use.</summary>
    public class RibbonForm : RibbonItem
    {
        object mControl;

        public object Control { get { return mControl ?? (mControl = CreateControl()); } }

        protected virtual object CreateControl() { return null; }
    }

    public class RibbonToolTip
    {
        public string Title { get; set; }
        public object Content { get; set; }
        public object Image { get; set; }
        public string Shortcut { get; set; }
    }

    /// <summary>A tooltip kept under Key in the XAML file at Uri.</summary>
    public class UriKey
    {
        public UriKey(Uri uri, string key)
        {
            Uri = uri;
            Key = key;
        }

        public Uri Uri { get; private set; }
        public string Key { get; private set; }
    }

    public class RibbonItemToolTipEventArgs : EventArgs
    {
        public RibbonItemToolTipEventArgs(RibbonItem item, bool bFirstTime)
        {
            Item = item;
            IsFirstTime = bFirstTime;
        }

        public RibbonItem Item { get; private set; }
        public bool IsFirstTime { get; private set; }
    }
}
