using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using HSUCF.Core;

namespace SELLAFEN.Common
{
    /// <summary>Display helpers for enums.</summary>
    public static class EnumHelper
    {
        /// <summary>
        /// The [Description] text of the value (of any of its names, since several names may share
        /// one value), else its name.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            if (value == null)
            {
                return null;
            }

            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<DescriptionAttribute>();
                if (attribute != null && Equals(field.GetValue(null), value))
                {
                    return attribute.Description;
                }
            }

            return value.ToString();
        }

        /// <summary>
        /// Looks a value up by its numeric key. The table behind these keys is not in the tree, so
        /// no text is returned.
        /// </summary>
        public static string GetKeyHelper(int key)
        {
            return null;
        }
    }

    /// <summary>Exception text for the log.</summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Turns the exception into one message (caller's text first, then the exception's type,
        /// message and stack), writes it to the error log and returns it.
        /// </summary>
        public static string ConvertToStringMessageAndSetLog(this Exception ex, string message = null)
        {
            string text = string.IsNullOrEmpty(message) ? ex.ToString() : message + Environment.NewLine + ex;
            UcfContext.LogError(text);
            return text;
        }
    }

    /// <summary>Walks the WPF visual tree.</summary>
    public static class VisualHelper
    {
        /// <summary>The nearest ancestor of type T (the element itself counts), or null.</summary>
        public static T FindVisualParent<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null)
            {
                var found = element as T;
                if (found != null)
                {
                    return found;
                }

                element = element is Visual || element is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(element)
                    : LogicalTreeHelper.GetParent(element);
            }

            return null;
        }

        /// <summary>The first descendant of type T, depth first, or null.</summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            return FindVisualChild<T>(parent, null);
        }

        /// <summary>The first descendant of type T whose Name is name (any name when null), or null.</summary>
        public static T FindVisualChild<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                var typed = child as T;
                if (typed != null && (name == null || (child is FrameworkElement fe && fe.Name == name)))
                {
                    return typed;
                }

                var deeper = FindVisualChild<T>(child, name);
                if (deeper != null)
                {
                    return deeper;
                }
            }

            return null;
        }
    }

    /// <summary>Column names of the option T entrust grid, as the converter matches them.</summary>
    public static class OptionTEntrustColumn
    {
        public const string BUYSELLDIR = "BUYSELLDIR";
        public const string OFFSETFLAG = "OFFSETFLAG";
        public const string INSTRUMENT_ID = "INSTRUMENT_ID";
        public const string ENTRUST_PRICE = "ENTRUST_PRICE";
        public const string ENTRUST_VOL = "ENTRUST_VOL";
        public const string ENTRUST_USEWAY = "ENTRUST_USEWAY";
        public const string COVERED_FLAG = "COVERED_FLAG";
        public const string TRADE_MODE = "TRADE_MODE";
        public const string ENTRUST_STATE = "ENTRUST_STATE";
    }

    /// <summary>Folder of the saved grid layouts.</summary>
    public static class FileConfigPath
    {
        public static string Path
        {
            get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SELLAFENConstant.PATH_ROOT, "Layout"); }
        }
    }
}

namespace SELLAFEN
{
    /// <summary>
    /// Attached DialogResult for windows: setting it on a Window sets Window.DialogResult, which
    /// closes a dialog shown with ShowDialog.
    /// </summary>
    public static class DialogResultHelper
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogResultHelper), new PropertyMetadata(null, OnDialogResultChanged));

        public static bool? GetDialogResult(DependencyObject target)
        {
            return (bool?)target.GetValue(DialogResultProperty);
        }

        public static void SetDialogResult(DependencyObject target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }

        private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            if (window != null && e.NewValue != null)
            {
                window.DialogResult = (bool?)e.NewValue;
            }
        }
    }
}
