// Stand-in for the HSUCF host framework: not served by any package registry.
namespace HSUCF.WPF.Core
{
    /// <summary>Marks a view model that stands for a screen area.</summary>
    public interface IRegion
    {
    }

    public interface IValidatable
    {
        bool Validate();
    }

    public interface ISavable
    {
        void Save();
    }

    /// <summary>Marks a view model that reports its errors through INotifyDataErrorInfo.</summary>
    public interface INotifyDataErrorInfoEx
    {
    }

    public interface IModify
    {
        bool IsModify { get; set; }
    }
}
