using System.Windows;

// Theme resources (Themes/Generic.xaml) of this module: the plugins' styles.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
