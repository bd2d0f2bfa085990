/*
 * Holds one selectable parameter entry with a display name, a checked flag and three other names,
 * for binding through INotifyPropertyChanged. Only ShowName and IsChecked raise PropertyChanged,
 * and only when the value actually changes. The other three names are plain stored values. Clone
 * copies all five values into a new instance that has no subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.DataExport.Model
{
    public class ParamInfo : INotifyPropertyChanged
    {
		private PropertyChangedEventHandler propertyChangedHandler;

		private string showName;

		private bool isChecked;

		private string cnName;

		private string enName;

		private string paramName;

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				PropertyChangedEventHandler current = propertyChangedHandler;

				PropertyChangedEventHandler propertyChangedEventHandler;
				// Retries until CompareExchange publishes the combined list over an unchanged
				// snapshot, so concurrent subscribers are not lost.
				do
				{
					propertyChangedEventHandler = current;

					PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler, value);

					current = System.Threading.Interlocked.CompareExchange(ref propertyChangedHandler, combined, propertyChangedEventHandler);
				}
				while (current != propertyChangedEventHandler);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PropertyChangedEventHandler current = propertyChangedHandler;

				PropertyChangedEventHandler propertyChangedEventHandler;
				// Same retry pattern; removing a handler that was never added leaves the list as
				// it was.
				do
				{
					propertyChangedEventHandler = current;

					PropertyChangedEventHandler remaining = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler, value);

					current = System.Threading.Interlocked.CompareExchange(ref propertyChangedHandler, remaining, propertyChangedEventHandler);
				}
				while (current != propertyChangedEventHandler);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPropertyChanged(string Name)
		{
			// Reads into a local so an unsubscribe racing with the call cannot null the delegate
			// between the check and Invoke.
			PropertyChangedEventHandler propertyChanged = propertyChangedHandler;

			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
		}

		/// <summary>
		/// XmlSerializer skips ShowName, so a deserialized entry keeps it null until it is set.
		/// </summary>
		[XmlIgnore]
		public string ShowName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return showName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Strings compare by value, so assigning equal text raises no notification.
				if (showName != value)
				{
					showName = value;
					OnPropertyChanged(StringTables.StringLookup.AaxsDRQ94G(3534));
				}
			}
		}

		public bool IsChecked
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isChecked;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (isChecked != value)
				{
					isChecked = value;
					OnPropertyChanged(StringTables.StringLookup.AaxsDRQ94G(3554));
				}
			}
		}

		public string CnName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return cnName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// No notification here, so bound views will not refresh when CnName, EnName or
				// ParamName change.
				cnName = value;
			}
		}

		public string EnName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return enName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				enName = value;
			}
		}

		public string ParamName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return paramName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				paramName = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParamInfo()
		{
			// XmlSerializer builds entries through this constructor, so an entry without IsChecked
			// in its XML stays checked.
			IsChecked = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParamInfo Clone()
		{
			// The event list is not copied, so the clone starts with no subscribers.
			return new ParamInfo
			{
				CnName = CnName,
				EnName = EnName,
				IsChecked = IsChecked,
				ParamName = ParamName,
				ShowName = ShowName
			};
		}
	}
}
