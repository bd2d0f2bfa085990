// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace IUV.Common.Keys
{
    /// <summary>The command a global key runs; the key's parameter is passed to it.</summary>
    public class RegisterKeyCommand
    {
        private readonly Action<object> execute;

        /// <param name="execute">What the key does.</param>
        /// <param name="owner">The element the key belongs to.</param>
        /// <param name="handlesKey">Whether the key press is marked handled after the command ran.</param>
        public RegisterKeyCommand(Action<object> execute, object owner, bool handlesKey)
        {
            this.execute = execute;
            Owner = owner;
            HandlesKey = handlesKey;
        }

        public object Owner { get; private set; }

        public bool HandlesKey { get; private set; }

        public void Execute(object parameter)
        {
            execute?.Invoke(parameter);
        }
    }

    /// <summary>
    /// Global keys: a key with modifiers registered by an owner runs its command whenever it is pressed
    /// in any window of the application; the last registration of a key wins.
    /// </summary>
    public static class KeyManager
    {
        private class Entry
        {
            public object Owner;
            public Key Key;
            public ModifierKeys Modifiers;
            public RegisterKeyCommand Command;
            public object Parameter;
        }

        private static readonly List<Entry> entries = new List<Entry>();
        private static bool hooked;

        public static void RegisterGlobalKey(object owner, RegisterKeyCommand command, Key key, ModifierKeys modifiers, object parameter)
        {
            lock (entries)
            {
                entries.RemoveAll(e => e.Owner == owner && e.Key == key && e.Modifiers == modifiers);
                entries.Add(new Entry { Owner = owner, Key = key, Modifiers = modifiers, Command = command, Parameter = parameter });
                if (!hooked)
                {
                    EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewKeyDownEvent, new KeyEventHandler(OnPreviewKeyDown));
                    hooked = true;
                }
            }
        }

        public static void UnRegisterGlobalKey(object owner, Key key, ModifierKeys modifiers)
        {
            lock (entries)
            {
                entries.RemoveAll(e => e.Owner == owner && e.Key == key && e.Modifiers == modifiers);
            }
        }

        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            Entry entry;
            lock (entries)
            {
                entry = entries.LastOrDefault(x => x.Key == key && x.Modifiers == Keyboard.Modifiers);
            }

            if (entry != null)
            {
                entry.Command.Execute(entry.Parameter);
                if (entry.Command.HandlesKey)
                {
                    e.Handled = true;
                }
            }
        }
    }

    /// <summary>Key constants.</summary>
    public static class HSConstant
    {
    }
}
