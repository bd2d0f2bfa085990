using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// The margin monitoring center login of an account: the key and key number from the bill
    /// query, with the company, for the user to log in to the monitoring center.
    /// </summary>
    public partial class MonitoriCenterView : HsWindow
    {
        public MonitoriCenterView()
        {
            InitializeComponent();
        }

        public void Init(string account, string cfmmcKey, string cfmmcKeyId, string companyId)
        {
            tbAccount.Text = account;
            tbCompany.Text = companyId;
            tbKeyId.Text = cfmmcKeyId;
            tbKey.Text = cfmmcKey;
        }
    }
}
