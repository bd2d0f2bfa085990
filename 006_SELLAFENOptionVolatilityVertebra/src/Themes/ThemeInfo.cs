using System.Windows;

// Theme resources (Themes/Generic.xaml) of this module: the plugin's style and its region view.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
