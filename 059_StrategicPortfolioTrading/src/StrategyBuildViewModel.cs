using HSUCF.WPF.Core;
using System.Collections.ObjectModel;

namespace StrategicPortfolioTrading
{
    public class StrategyBuildViewModel:ViewModelBase
    {
        /// <summary>
        /// Holds the legs checked on the build screen; it stays null until something assigns it.
        /// </summary>
        public ObservableCollection<StrategicBuildModelVO> checkedETFDataColletcion
        {
            get { return GetValue<ObservableCollection<StrategicBuildModelVO>>(() => checkedETFDataColletcion); }
            set { SetValue<ObservableCollection<StrategicBuildModelVO>>(() =>checkedETFDataColletcion,value); }
        }

        public StrategyBuildViewModel()
        { 
          // The order counter starts at 1, so a freshly opened build screen shows one unit, never
          // zero.
          orderNumModel=new OrderNumModel();
          orderNumModel.OrderNum = 1;
        }

        public OrderNumModel orderNumModel
        {
            get { return GetValue<OrderNumModel>(()=>orderNumModel); }
            set { SetValue<OrderNumModel>(()=>orderNumModel,value); }
        }

        public class OrderNumModel : ViewModelBase
        {
            public int OrderNum
            {
                get { return GetValue<int>(() => OrderNum); }
                set { SetValue<int>(() => OrderNum, value); }
            }
        }

        public System.Windows.Visibility StockVisibility
        {
            get { return GetValue<System.Windows.Visibility>(() => StockVisibility); }
            set { SetValue<System.Windows.Visibility>(() => StockVisibility, value); }
        }

        public System.Windows.Input.ICommand LoadedCommand
        {
            get
            {
                return new HSUCF.WPF.Core.RelayCommand(() =>
                {
                    //支持股票对绑定期权进行交易
                    if (CommonDataInterfaceCenter.CommonFields.ReadConfig("SurportStock").ToUpper() == "FALSE")
                    {
                        StockVisibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        StockVisibility = System.Windows.Visibility.Visible;
                    }
                });
            }
        }
    }
}
