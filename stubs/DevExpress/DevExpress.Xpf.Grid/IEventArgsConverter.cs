// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
namespace DevExpress.Mvvm.UI
{
    /// <summary>
    /// Turns the sender and arguments of an event into the parameter of a command.
    /// </summary>
    public interface IEventArgsConverter
    {
        object Convert(object sender, object args);
    }
}
