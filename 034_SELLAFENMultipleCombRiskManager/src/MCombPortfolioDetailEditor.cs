/*
 * Edits a combination portfolio's name in a dialog. The OK handler runs Validate and sets a true
 * DialogResult only when the name is non-blank and at most 20 characters long. Failures show an
 * error box through the hosting QCControl, with texts looked up by number in a LanguageTable. An
 * exception raised during the check is reported the same way instead of propagating.
 */
using System;
using Newtonsoft.Json;
using IUV.Adapter.Quote;
using System.Windows.Controls;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombPortfolioDetailEditor : Editor
    {
        /// <summary>
        /// One table is shared by all instances, and entries are fetched by numeric index. Entry
        /// 3276 is the caption of every error box here.
        /// </summary>
        private static readonly LanguageTable Language = new LanguageTable();
		public string Name
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => Name);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => Name, value);
			}
		}

		public MCombPortfolio Portfolio
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(() => Portfolio);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(() => Portfolio, value);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnOK()
        {
            try
            {
                if (Validate())
                {
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                ((QCControl)Container).MessageBox.Show(ex.Message, Language[3276], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Validate()
        {
            // Requires the container passed to SetContainer to be a QCControl, since any other
            // type makes this cast throw.
            QCControl qc = (QCControl)Container;

            if (string.IsNullOrWhiteSpace(Name))
            {
                qc.MessageBox.Show(Language[3284], Language[3276], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return false;
            }
            // Runs after the blank test, so Name is non-null here. Length counts UTF-16 units, so
            // a 20-character name passes and a 21-character one is rejected.
            if (Name.Length > 20)
            {
                qc.MessageBox.Show(Language[3320], Language[3276], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds nothing to the base behaviour. Validate and OnOK rely on the container given here
        /// being a QCControl.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }
    }
}
