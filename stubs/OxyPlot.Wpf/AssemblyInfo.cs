// Stand-in for OxyPlot.Wpf (the WPF host of OxyPlot): not served by the package registry here.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]
[assembly: XmlnsPrefix("http://oxyplot.org/wpf", "oxy")]
