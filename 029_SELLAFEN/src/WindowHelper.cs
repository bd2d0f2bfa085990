/*
 * Creates a window of a caller-given type around a content object and shows it either modelessly
 * or as a modal dialog. Both paths wrap the content in a ContentControl whose template comes from
 * a resource key and make the content the window's DataContext. They bind DialogResult when the
 * content implements IDialogResult, then apply property settings by reflection. Finally, they size
 * to content wherever no size was given and attach an owner before showing the window.
 */
namespace SELLAFEN
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using SELLAFEN;

    public static class WindowHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Window Show(Type windowType, object content, object contentTemplateResourceName, IDictionary<string, object> settings = null, object owner = null)
        {
            ContentControl control = new ContentControl {
                Content = content
            };
            if (contentTemplateResourceName != null)
            {
                // SetResourceReference looks up the template dynamically, so the content is
                // displayed through the DataTemplate stored under that key and follows later
                // resource changes.
                control.SetResourceReference(ContentControl.ContentTemplateProperty, contentTemplateResourceName);
            }
            // The window is created from its full type name inside its own assembly, which
            // requires a public parameterless constructor.
            Window targetObject = (Window) windowType.Assembly.CreateInstance(windowType.ToString());
            // A plain Window keeps its default look, while any subclass gets the shared themed
            // window style.
            if (windowType != typeof(Window))
            {
                targetObject.SetResourceReference(FrameworkElement.StyleProperty, SELLAFEN.Themes.ThemeKeys.WindowStyleKey);
            }
            targetObject.DataContext = content;
            targetObject.Content = control;
            if (content is IDialogResult)
            {
                // Binds to the content's DialogResult property through the DataContext set above.
                targetObject.SetBinding(DialogResultHelper.DialogResultProperty, new System.Windows.Data.Binding("DialogResult"));
            }
            ApplySettings(targetObject, settings);
            AdjustSizeToContent(targetObject);
            // This is set after ApplySettings, so a WindowStyle passed in settings is overridden
            // for modeless windows; ShowDialog does not do this.
            targetObject.WindowStyle = WindowStyle.ThreeDBorderWindow;
            SetOwner(targetObject, owner);
            targetObject.Show();
            return targetObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? ShowDialog(Type windowType, object content, object contentTemplateResourceName, IDictionary<string, object> settings = null, object owner = null)
        {
            ContentControl control = new ContentControl {
                Content = content
            };
            // Unlike Show, the template key is applied here even when it is null.
            control.SetResourceReference(ContentControl.ContentTemplateProperty, contentTemplateResourceName);
            Window targetObject = (Window) windowType.Assembly.CreateInstance(windowType.ToString());
            if (windowType != typeof(Window))
            {
                targetObject.SetResourceReference(FrameworkElement.StyleProperty, SELLAFEN.Themes.ThemeKeys.WindowStyleKey);
            }
            targetObject.DataContext = content;
            targetObject.Content = control;
            if (content is IDialogResult)
            {
                targetObject.SetBinding(DialogResultHelper.DialogResultProperty, new System.Windows.Data.Binding("DialogResult"));
            }
            ApplySettings(targetObject, settings);
            AdjustSizeToContent(targetObject);
            SetOwner(targetObject, owner);
            // Blocks until the window closes, then returns the window's DialogResult.
            return targetObject.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplySettings(object target, IDictionary<string, object> settings)
        {
            if (settings != null)
            {
                Type type = target.GetType();
                foreach (KeyValuePair<string, object> pair in settings)
                {
                    // Keys are matched to public property names on the window's runtime type, and
                    // unknown keys are skipped. For example, {"Title": "Trade"} sets Title, while
                    // {"Foo": 1} does nothing.
                    PropertyInfo property = type.GetProperty(pair.Key);
                    if (property != null)
                    {
                        property.SetValue(target, pair.Value, null);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AdjustSizeToContent(Window window)
        {
            // NaN means no size was set. With neither Width nor Height set, the flags combine into
            // WidthAndHeight, while a settings Width of 400 leaves only the height sized to
            // content.
            if (double.IsNaN(window.Width))
            {
                window.SizeToContent |= SizeToContent.Width;
            }
            if (double.IsNaN(window.Height))
            {
                window.SizeToContent |= SizeToContent.Height;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetOwner(Window window, object owner)
        {
            if (owner == null)
            {
                return;
            }
            if (owner is Window)
            {
                window.Owner = (Window) owner;
            }
            else
            {
                // A non-Window owner is treated as a view-model and matched against open windows
                // whose DataContext is that same object. The loop does not stop at a match, so the
                // last match wins; with no match, no owner is set.
                foreach (Window candidate in Application.Current.Windows)
                {
                    if (candidate.DataContext == owner)
                    {
                        window.Owner = candidate;
                    }
                }
            }
            // This runs for any non-null owner, even when no matching window was found.
            window.ShowInTaskbar = false;
        }
    }
}
