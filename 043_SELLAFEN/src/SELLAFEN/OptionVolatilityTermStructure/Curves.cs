/*
 * View-model for one named, coloured entry holding a display name, a name, a WPF colour and an
 * integer value. None of the four has a backing field. Each accessor hands the base class a lambda
 * that refers to the property itself, and the base stores and returns the value under it.
 */
namespace SELLAFEN.OptionVolatilityTermStructure
{
    using HSUCF.WPF.Core;
    using System.Runtime.CompilerServices;
    using System.Windows.Media;

    public class Curves : ViewModelBase
    {
        public string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<string>(() => this.DisplayName);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<string>(() => this.DisplayName, value);
            }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<string>(() => this.Name);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<string>(() => this.Name, value);
            }
        }

        /// <summary>
        /// System.Windows.Media.Color is a struct, so the getter returns a copy; changing channels
        /// on that copy leaves the stored value alone until it is assigned back through the setter.
        /// </summary>
        public Color Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<Color>(() => this.Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<Color>(() => this.Color, value);
            }
        }

        public int Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<int>(() => this.Value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<int>(() => this.Value, value);
            }
        }
    }
}
