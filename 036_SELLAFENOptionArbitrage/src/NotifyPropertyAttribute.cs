using System;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// Marks a property whose changes the screen shows (the marked properties are plain auto-properties).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NotifyPropertyAttribute : Attribute
    {
    }
}
