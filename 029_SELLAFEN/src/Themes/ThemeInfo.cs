using System.Windows;

// Theme resources (Themes/Generic.xaml) of this assembly: the resources its ThemeKeys name.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
