using System.Windows;

// Theme resources (Themes/Generic.xaml) of this module: the plugin's style, its region and dialog views.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
