/*
 * Backs a single-level stock dropdown with the same underlying list as the option picker's first
 * level, built from TradeUtility's option types and market data. A pick sets the selected code,
 * name and item, publishes the item through the event aggregator with msgHandId, and appends the
 * code to the CommonFields strategy list for that id. The combo box is then hidden until ResetData
 * shows it again with a freshly built list.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using System.Collections.ObjectModel;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace OptionsCommonLibs
{
   public class StockDropdownViewModel : ViewModelBase
   {
       public OptionInfo SelectedOptionInfo
       {
           get
           {
               return GetValue<OptionInfo>(() => SelectedOptionInfo);
           }
           set
           {
               SetValue(() => SelectedOptionInfo, value);
           }
       }

       public ObservableCollection<OptionInfo> OptionInfos
       {
           get
           {
               return GetValue<ObservableCollection<OptionInfo>>(() => OptionInfos);
           }
           set
           {
               SetValue(() => OptionInfos, value);
           }
       }

       public string SelectedOptionCode
       {
           get
           {
               return GetValue(() => SelectedOptionCode);
           }
           set
           {
               SetValue(() => SelectedOptionCode, value);
           }
       }

       public string SelectedOptionName
       {
           get
           {
               return GetValue(() => SelectedOptionName);
           }
           set
           {
               SetValue(() => SelectedOptionName, value);
           }
       }

       public bool IsDisplayCombBox
       {
           get
           {
               return GetValue(() => IsDisplayCombBox);
           }
           set
           {
               SetValue(() => IsDisplayCombBox, value);
           }
       }

       public bool IsDisplayTextBox
       {
           get
           {
               return GetValue(() => IsDisplayTextBox);
           }
           set
           {
               SetValue(() => IsDisplayTextBox, value);
           }
       }

       /// <summary>
       /// Lets ResetData run only once the constructor has created OptionInfos.
       /// </summary>
       private bool initFlag = false;

       /// <summary>
       /// Filled in by the owning control's MsgHandId setter.
       /// </summary>
       public string msgHandId = "";
       public bool removeRrepeatability = true;

       public StockDropdownViewModel()
       {
           // initFlag is false on entry, so this block runs on each construction, and the later
           // call rebuilds the list a second time with the same content.
           if (!initFlag)
           {
               OptionInfos = new ObservableCollection<OptionInfo>();
               IsDisplayTextBox = true;
               IsDisplayCombBox = true;
               this.SelectedOptionCode = "--选择--";
               InitOptionInfos();
               initFlag = true;
           }
           InitOptionInfos();
       }

       public void ResetData()
       {
           if(initFlag)
           {
               IsDisplayCombBox = true;
               InitOptionInfos();
           }
       }

       /// <summary>
       /// Clears the existing collection and refills it. Each code from GetOptionType must be a key
       /// of the market data dictionary, or the indexer throws. The display text joins the stock
       /// name and code in full-width parentheses, e.g. "Alpha（A01）".
       /// </summary>
       private void InitOptionInfos()
       {
           OptionInfos.Clear();
           List<string> stockNameList = TradeUtility.getInstance().GetOptionType();
           Dictionary<string, CommonSecMarketInfo> optionCode = TradeUtility.getInstance().GetMarketSecData();
           if (stockNameList != null && stockNameList.Count > 0)
           {
               foreach (var item in stockNameList)
               {
                   OptionInfos.Add(new OptionInfo()
                   {
                       DisplayPath = optionCode[item].stock_name + "（" + item + "）",
                       OriginalValue = item,
                       PrimaryCode = item,
                       StockCode = optionCode[item].stock_code,
                       StockName = optionCode[item].stock_name,
                       OptionlLevel = 1
                   });
               }
           }

       }

       public ICommand OptionSelectionChanged
       {
           get
           {
               // A new command is created on each read of this property.
               return new RelayCommand<OptionInfo>((selectdOptionInfo) =>
               {
                   // Nothing happens for a null item.
                   if (selectdOptionInfo == null)
                   {
                       return;
                   }
                   this.SelectedOptionCode = selectdOptionInfo.PrimaryCode;
                   SelectedOptionName = selectdOptionInfo.DisplayPath;
                   selectdOptionInfo.LastSelectedOptionCode = selectdOptionInfo.PrimaryCode;
                   SelectedOptionInfo = selectdOptionInfo;

                   // The item is published before its code is added to the strategy list, and the
                   // code is added even when it is empty.
                   UcfContext.EventAggregator.Publish(SelectedOptionInfo, true, (null), msgHandId);
                   //优先传到消息队列
                   CommonFields.addCurrentStrategyList(SelectedOptionCode, msgHandId);

                   // Hiding the combo box stops the control's delayed handler from reopening the
                   // dropdown.
                   IsDisplayTextBox = true;
                   IsDisplayCombBox = false;
               });
           }
       }
   }
}
