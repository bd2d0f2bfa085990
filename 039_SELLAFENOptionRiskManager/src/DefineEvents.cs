/*
 * Declares the event-number enums and delegate signatures for the option risk manager's events;
 * the delegates fix what each callback receives.
 */
namespace SELLAFEN.OptionRiskManager {
    public enum ExtendibleEventNo {
      EVENTNO_EXTENDIBLE = 1
    }
    /// <summary>
    /// With no explicit values, the members number from 0 in order, so Bigger is 0 and LessAndEqual
    /// is 4.
    /// </summary>
    public enum SELLAFENCompareEnum {
      Bigger,
      EqualAndBigger,
      Equal,
      Less,
      LessAndEqual
    }
    /// <summary>
    /// Numbering starts at 1, so an unset value of this enum (0) matches no named event.
    /// </summary>
    public enum OptioClassChangeEventNo {
      EVENTNO_REDRAW = 1,
      EVENTNO_TIMERUPDATE = 2
    }
    public enum OptionClassEventNo {
      EVENTNO_SNAPSHOT = 1,
      EVENTNO_OPTIONHOLDUPDATE = 2,
      EVENTNO_OPTIONSUMMARY = 3,
      EVENTNO_SUBJECTHOLDUPDATE = 4,
      EVENTNO_HEDGING_CALC = 5
    }
    public enum ORHoldHedgingOptionClassEventNo {
      EVENTNO_ENTRUST_PUSH = 1,
      EVENTNO_CUSTOM_ENTRUST = 2,
      EVENTNO_AUTO_ENTRUST = 3,
      EVENTNO_AUTO_DOWITH = 4,
      EVENTNO_VALUE_TRIGGER = 5,
      EVENTNO_TIME_TRIGGER = 6,
      EVENTNO_HOLD_UPDATE = 7
    }
    public delegate void OnNotifyHedgingAmountEventHandler();
    public delegate void OnNotifyRefreshMonthEventHandler(OROptionClass optionClass);
    public delegate void OnOptionCalcFinishedEventHandler();
    public delegate void OnOptionClassChangeEventHandler(OROptionClass optionClass);
    /// <summary>
    /// Handlers get both the option code and its trade status.
    /// </summary>
    public delegate void OnSnapshotUpdateEventHandler(OROptionCode optioncode, IUV.Common.Models.TradeStatus status);
}
