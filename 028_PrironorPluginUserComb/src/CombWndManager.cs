/*
 * Opens the combination window in whichever mode was last closed, simple or edit. The mode comes
 * from a saved ComboConfig that each window's OnClosing writes, so closing a window decides which
 * one opens next. Each kind of window is kept in a static field and built once. Later calls
 * refresh that instance with the new contract and page, then show it again as a modal dialog over
 * the main window.
 */
using System.Windows;
using Prironor.DataModel.Common;
using Prironor.Common.Config;
using Prironor.Plugin.UserComb.Data;
using Prironor.Plugin.UserComb.View;

namespace Prironor.Plugin.UserComb
{
    public class CombWndManager
    {
        /// <summary>
        /// 编辑窗口
        /// </summary>
        private static EditUserCombContractView editCombView;

        /// <summary>
        /// 简洁窗口
        /// </summary>
        private static SimpleUserCombContractView simpleCombView;


        /// <summary>
        /// 按上次保存的窗口模式显示组合单窗口
        /// </summary>
        /// <param name="userComb"></param>
        /// <param name="forceWindowHidden"></param>
        /// <param name="insertUserCombPage"></param>
        public static void ShowCombWindow(UserCombContractModel userComb, bool forceWindowHidden = false, UserCombPageModel insertUserCombPage = null)
        {
            // A missing config (null) or any mode other than Simple falls through to the edit
            // window.
            var cfg = new SimpleConfig("").Load<ComboConfig>();
            if (cfg?.WindowMode == ComboWindowMode.Simple)
            {
                if (simpleCombView == null)
                {
                    // Built with hiding on, so closing only hides it and the cached instance can
                    // be shown again; a closed WPF window cannot be reopened.
                    simpleCombView = new SimpleUserCombContractView(userComb, true, insertUserCombPage);
                }
                else
                {
                    simpleCombView.RefreshUserCombContractView(userComb, insertUserCombPage);
                }

                simpleCombView.Owner = Prironor.Common.Public.PBoxContext.MainWindow;
                simpleCombView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                simpleCombView.ShowDialog();
            }
            else
            {
                if (editCombView == null)
                {
                    editCombView = new EditUserCombContractView(userComb, true, insertUserCombPage);
                }
                else
                {
                    editCombView.RefreshUserCombContractView(userComb, insertUserCombPage);
                }

                editCombView.Owner = Prironor.Common.Public.PBoxContext.MainWindow;
                editCombView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                editCombView.ShowDialog();
            }

        }
    }
}
