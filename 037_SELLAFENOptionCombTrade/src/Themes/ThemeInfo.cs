using System.Windows;

// Theme resources (Themes/Generic.xaml) of this module: its region views and default styles.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
