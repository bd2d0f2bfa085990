using System.Windows;
using Microsoft.Win32;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Exercise.View
{
     public partial class CoveredShort : HsWindow
     {        
        /// <summary>
        /// Window listing covered short positions; all state lives in the view model built from the
        /// given user.
        /// </summary>
        public CoveredShort(UserBase user)
        {
            InitializeComponent();

            this.DataContext = new Model.CoveredShortVM(user);             
        }      
     } 
}
