using HSUCF.WPF.Controls;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Withdraw-and-reprice of a pending order: the order and its new price go to a
    /// PriceChangeModel, which withdraws the order and sends it again at the new price.
    /// </summary>
    public partial class PriceChangeView : HsWindow
    {
        private PriceChangeModel _model;

        /// <summary>Uses the price-change model already open.</summary>
        public PriceChangeView()
        {
            InitializeComponent();
            _model = PriceChangeModel.GetInstance();
            DataContext = _model;
        }

        public PriceChangeView(RspQryOrder order, double newPrice)
        {
            InitializeComponent();
            _model = new PriceChangeModel(order, newPrice);
            DataContext = _model;
        }

        /// <summary>Withdraw-and-requantity: the order goes out again with the new amount.</summary>
        public PriceChangeView(RspQryOrder order, int newAmount)
        {
            InitializeComponent();
            _model = new PriceChangeModel(order, newAmount);
            DataContext = _model;
        }

        public void setInfo(RspQryOrder order, int newAmount)
        {
            if (_model == null)
            {
                _model = new PriceChangeModel(order, newAmount);
                DataContext = _model;
            }
            else
            {
                _model.SetOrderInfo(order, newAmount);
            }
        }

        public void setInfo(RspQryOrder order, double newPrice)
        {
            if (_model == null)
            {
                _model = new PriceChangeModel(order, newPrice);
                DataContext = _model;
            }
            else
            {
                _model.SetOrderInfo(order, newPrice);
            }
        }

        /// <summary>Sends the change at once, without showing the window.</summary>
        public void OtherVmAction()
        {
            _model?.OtherAction.Execute(null);
        }
    }
}
