using System.Windows;

// The default styles of FloatingFrameContent and PanelPreview are in Themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
