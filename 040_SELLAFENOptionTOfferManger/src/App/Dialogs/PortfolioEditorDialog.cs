/*
 * Backs a dialog that edits a name and a portfolio object, storing both through the base editor's
 * GetValue and SetValue keyed by a property expression. Confirming runs Validate, and only a
 * non-blank name closes the dialog with a true result.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Reflection;
using System;
		


[assembly: AssemblyVersion("8.24.1.3")]



namespace App.Dialogs
{
	internal class PortfolioEditorDialog : SELLAFEN.Editor
	{
		#region 缁戝畾灞炴€р€р€р€俓table
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The lambda identifies the property to the base store, and the value is read from
				// there, since the class declares no backing field.
				return base.GetValue<string>(() => Name);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.SetValue<string>(() => Name, value);
			}
		}
		public SELLAFEN.OptionTOfferManger.OptionTPortfolio Portfolio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.GetValue<SELLAFEN.OptionTOfferManger.OptionTPortfolio>(() => Portfolio);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.SetValue<SELLAFEN.OptionTOfferManger.OptionTPortfolio>(() => Portfolio, value);
			}
		}
		#endregion
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnOK()
		{
			try
			{
				// When Validate fails it has already shown its own message, so DialogResult stays
				// unset and the dialog remains open.
				if (this.Validate())
				{
					base.DialogResult = new System.Nullable<bool>(true);
				}
			}
			catch (Exception ex)
			{
				// The exception is reported and swallowed, so the dialog stays open instead of
				// closing with an error.
				MessageBox.Show(ex.Message, "hsConfigDlgMsgTitle", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate()
		{
			SELLAFEN.QCControl qcControl = (SELLAFEN.QCControl)base.Container;
			// A whitespace-only name such as "  " counts as empty and is rejected.
			if (string.IsNullOrWhiteSpace(this.Name))
			{
				HSUCF.WPF.Controls.HsMessageBox.Show("hsNameCannotEmpty", "hsConfigDlgMsgTitle", MessageBoxButton.OK);
				return false;
			}
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetContainer(SELLAFEN.IContainer container)
		{
			base.SetContainer(container);
		}
	}
}
