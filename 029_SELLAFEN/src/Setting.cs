/*
 * Abstract settings base whose default validation always passes and whose save does nothing.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN
{
    public abstract class Setting : Region, IValidatable, ISavable
    {
        public virtual bool Validate()
        {
            return true;
        }

        public virtual void Save()
        {
        }
    }
}
