using System.Windows;

// Theme resources (Themes/Generic.xaml) of this module: the plugins' styles with their region views.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
