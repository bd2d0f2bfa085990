/*
 * Turns native reply callbacks into calls on a managed receiver. Each handler gets the native
 * callback object p, an optional error-info struct and an optional reply struct. It copies the
 * error code and message into a CSHSInsRspInfoField and the reply's members into the matching
 * CS-prefixed class, leaving either one null when its pointer is null. It then finds the receiver
 * with GetSpi on the address four bytes past p and calls that receiver's method of the same name,
 * passing nRequestID and bIsLast through unchanged. The handlers keep no state of their own and
 * depend only on p and their arguments.
 */
using System.Runtime.InteropServices;
using CLRHSInsTraderApi;

internal partial class Module1
{
    // 行情查询应答
    internal static unsafe void OnRspQryDepthMarketData(CCLRHSInsTraderSpi_impl* p, CHSInsDepthMarketDataField* pDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        // Error info is optional. When pRspInfo is null the receiver gets null, not an object with
        // ErrorID 0, so a receiver has to test rspInfo for null before reading ErrorID.
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            // ErrorMsg is native char data; PtrCharToString builds the managed string that the
            // receiver sees.
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // field stays null when pDepthMarketData is null. The call below still happens, so the
        // receiver sees nRequestID and bIsLast even when no row was supplied.
        CSHSInsDepthMarketDataField field = null;
        if (pDepthMarketData != null)
        {
            field = new CSHSInsDepthMarketDataField();
            field.TradingDay = pDepthMarketData->TradingDay;
            // Because the struct is reached through a pointer, naming the fixed buffer
            // InstrumentID yields its address directly, with no fixed statement needed. Memory
            // behind a pointer is not moved by the garbage collector.
            field.InstrumentID = CCLRTools.PtrCharToString(pDepthMarketData->InstrumentID);
            field.ExchangeID = CCLRTools.PtrCharToString(pDepthMarketData->ExchangeID);
            field.LastPrice = pDepthMarketData->LastPrice;
            field.PreSettlementPrice = pDepthMarketData->PreSettlementPrice;
            field.PreClosePrice = pDepthMarketData->PreClosePrice;
            field.OpenPrice = pDepthMarketData->OpenPrice;
            field.HighestPrice = pDepthMarketData->HighestPrice;
            field.LowestPrice = pDepthMarketData->LowestPrice;
            // Numeric members are assigned straight across because CSHSInsDepthMarketDataField
            // keeps the native types: ints stay int and prices stay double, so no rounding or
            // range check happens here.
            field.TradeVolume = pDepthMarketData->TradeVolume;
            field.TradeBalance = pDepthMarketData->TradeBalance;
            field.OpenInterest = pDepthMarketData->OpenInterest;
            field.ClosePrice = pDepthMarketData->ClosePrice;
            field.SettlementPrice = pDepthMarketData->SettlementPrice;
            field.UpperLimitPrice = pDepthMarketData->UpperLimitPrice;
            field.LowerLimitPrice = pDepthMarketData->LowerLimitPrice;
            field.PreDelta = pDepthMarketData->PreDelta;
            field.CurrDelta = pDepthMarketData->CurrDelta;
            field.UpdateTime = pDepthMarketData->UpdateTime;
            // The five book levels are copied one at a time as bid price, bid volume, ask price
            // and ask volume. A level added to either type needs its four assignments added here
            // as well, or it stays 0 in the managed object.
            field.BidPrice1 = pDepthMarketData->BidPrice1;
            field.BidVolume1 = pDepthMarketData->BidVolume1;
            field.AskPrice1 = pDepthMarketData->AskPrice1;
            field.AskVolume1 = pDepthMarketData->AskVolume1;
            field.BidPrice2 = pDepthMarketData->BidPrice2;
            field.BidVolume2 = pDepthMarketData->BidVolume2;
            field.AskPrice2 = pDepthMarketData->AskPrice2;
            field.AskVolume2 = pDepthMarketData->AskVolume2;
            field.BidPrice3 = pDepthMarketData->BidPrice3;
            field.BidVolume3 = pDepthMarketData->BidVolume3;
            field.AskPrice3 = pDepthMarketData->AskPrice3;
            field.AskVolume3 = pDepthMarketData->AskVolume3;
            field.BidPrice4 = pDepthMarketData->BidPrice4;
            field.BidVolume4 = pDepthMarketData->BidVolume4;
            field.AskPrice4 = pDepthMarketData->AskPrice4;
            field.AskVolume4 = pDepthMarketData->AskVolume4;
            field.BidPrice5 = pDepthMarketData->BidPrice5;
            field.BidVolume5 = pDepthMarketData->BidVolume5;
            field.AskPrice5 = pDepthMarketData->AskPrice5;
            field.AskVolume5 = pDepthMarketData->AskVolume5;
            field.AveragePrice = pDepthMarketData->AveragePrice;
            field.PreOpenInterest = pDepthMarketData->PreOpenInterest;
            // InstrumentTradeStatus is a one-byte code copied as a number; only the three char
            // buffers go through PtrCharToString.
            field.InstrumentTradeStatus = pDepthMarketData->InstrumentTradeStatus;
            // OpenRestriction is the third inline buffer and is converted like InstrumentID.
            field.OpenRestriction = CCLRTools.PtrCharToString(pDepthMarketData->OpenRestriction);
            field.IOPV = pDepthMarketData->IOPV;
            field.AuctionPrice = pDepthMarketData->AuctionPrice;
            field.SendingTime = pDepthMarketData->SendingTime;
        }
        // Casting p to byte* first makes the +4 advance four bytes. Plain p + 4 would advance by
        // four times the size of CCLRHSInsTraderSpi_impl. So if p is at address 1000, GetSpi
        // receives a SpiRoot* at 1004. The receiver gets field and rspInfo even when one or both
        // are null.
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryDepthMarketData(field, rspInfo, nRequestID, bIsLast);
    }

    // 交易所查询应答
    internal static unsafe void OnRspQryExchange(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryExchangeField* pRspQryExchange, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // Same pattern as above: null when pRspQryExchange is null, otherwise both strings are
        // converted from native char data.
        CSHSInsRspQryExchangeField field = null;
        if (pRspQryExchange != null)
        {
            field = new CSHSInsRspQryExchangeField();
            field.ExchangeID = CCLRTools.PtrCharToString(pRspQryExchange->ExchangeID);
            field.ExchangeName = CCLRTools.PtrCharToString(pRspQryExchange->ExchangeName);
        }
        // Dispatch uses the same four-byte offset from p as every handler here. A change to where
        // the SpiRoot sits relative to p must be made in all of these calls together.
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryExchange(field, rspInfo, nRequestID, bIsLast);
    }

    // 合约状态查询应答
    internal static unsafe void OnRspQryInstrumentStatus(CCLRHSInsTraderSpi_impl* p, CHSInsInstrumentStatusField* pInstrumentStatus, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // Only the three identifiers need string conversion; the status and flag bytes are copied
        // below as raw sbyte values.
        CSHSInsInstrumentStatusField field = null;
        if (pInstrumentStatus != null)
        {
            field = new CSHSInsInstrumentStatusField();
            field.ExchangeID = CCLRTools.PtrCharToString(pInstrumentStatus->ExchangeID);
            field.ProductID = CCLRTools.PtrCharToString(pInstrumentStatus->ProductID);
            field.InstrumentID = CCLRTools.PtrCharToString(pInstrumentStatus->InstrumentID);
            // InstrumentTradeStatus and TradingFlag stay raw sbyte codes; the managed class
            // declares them as sbyte for that reason.
            field.InstrumentTradeStatus = pInstrumentStatus->InstrumentTradeStatus;
            field.TradingFlag = pInstrumentStatus->TradingFlag;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryInstrumentStatus(field, rspInfo, nRequestID, bIsLast);
    }

    // 交易所时间查询应答
    internal static unsafe void OnRspQryExchangeTime(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryExchangeTimeField* pRspQryExchangeTime, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        CSHSInsRspQryExchangeTimeField field = null;
        if (pRspQryExchangeTime != null)
        {
            field = new CSHSInsRspQryExchangeTimeField();
            field.ExchangeID = CCLRTools.PtrCharToString(pRspQryExchangeTime->ExchangeID);
            // CurrTime and DiffTime are ints copied bit for bit, with no conversion to a date or
            // time type.
            field.CurrTime = pRspQryExchangeTime->CurrTime;
            field.DiffTime = pRspQryExchangeTime->DiffTime;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryExchangeTime(field, rspInfo, nRequestID, bIsLast);
    }

    // 标的查询应答
    internal static unsafe void OnRspQryOptUnderly(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryOptUnderlyField* pRspQryOptUnderly, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // This handler copies the largest set of limit and unit members; each one keeps its native
        // int or double type.
        CSHSInsRspQryOptUnderlyField field = null;
        if (pRspQryOptUnderly != null)
        {
            field = new CSHSInsRspQryOptUnderlyField();
            field.ExchangeID = CCLRTools.PtrCharToString(pRspQryOptUnderly->ExchangeID);
            field.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQryOptUnderly->UnderlyingInstrID);
            field.UnderlyingName = CCLRTools.PtrCharToString(pRspQryOptUnderly->UnderlyingName);
            field.UnderlyingType = CCLRTools.PtrCharToString(pRspQryOptUnderly->UnderlyingType);
            // CurrencyID and UnderlyingStatus are copied as single bytes; the managed class does
            // not map them to strings.
            field.CurrencyID = pRspQryOptUnderly->CurrencyID;
            field.UnderlyingStatus = pRspQryOptUnderly->UnderlyingStatus;
            field.UpperLimitPrice = pRspQryOptUnderly->UpperLimitPrice;
            field.LowerLimitPrice = pRspQryOptUnderly->LowerLimitPrice;
            field.UnderlyingHighAmount = pRspQryOptUnderly->UnderlyingHighAmount;
            field.UnderlyingLowAmount = pRspQryOptUnderly->UnderlyingLowAmount;
            field.BuyUnit = pRspQryOptUnderly->BuyUnit;
            field.SellUnit = pRspQryOptUnderly->SellUnit;
            field.UnderlyingMarketHighAmount = pRspQryOptUnderly->UnderlyingMarketHighAmount;
            field.UnderlyingMarketLowAmount = pRspQryOptUnderly->UnderlyingMarketLowAmount;
            field.MarketBuyUnit = pRspQryOptUnderly->MarketBuyUnit;
            field.MarketSellUnit = pRspQryOptUnderly->MarketSellUnit;
            field.VolumeMultiple = pRspQryOptUnderly->VolumeMultiple;
            field.PriceTick = pRspQryOptUnderly->PriceTick;
            // These three targets are properties, so the assignments run their setters. The result
            // is the same as a field store, since they are auto-properties.
            field.MarketDate = pRspQryOptUnderly->MarketDate;
            field.DelistDate = pRspQryOptUnderly->DelistDate;
            field.UnderlyingValidDate = pRspQryOptUnderly->UnderlyingValidDate;
            field.UpdateType = pRspQryOptUnderly->UpdateType;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryOptUnderly(field, rspInfo, nRequestID, bIsLast);
    }

    // 标的行情查询应答
    internal static unsafe void OnRspQrySecuDepthMarket(CCLRHSInsTraderSpi_impl* p, CHSInsRspQrySecuDepthMarketField* pRspQrySecuDepthMarket, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // Shares its five-level book layout with the depth-market handler, but the reply struct
        // has no limit, settlement or open-interest members to copy.
        CSHSInsRspQrySecuDepthMarketField field = null;
        if (pRspQrySecuDepthMarket != null)
        {
            field = new CSHSInsRspQrySecuDepthMarketField();
            field.ExchangeID = CCLRTools.PtrCharToString(pRspQrySecuDepthMarket->ExchangeID);
            field.UnderlyingInstrID = CCLRTools.PtrCharToString(pRspQrySecuDepthMarket->UnderlyingInstrID);
            field.UnderlyingName = CCLRTools.PtrCharToString(pRspQrySecuDepthMarket->UnderlyingName);
            field.LastPrice = pRspQrySecuDepthMarket->LastPrice;
            // The previous close keeps the name UnderlyingPreClosePrice on both sides, so it is
            // copied straight across like the other prices.
            field.UnderlyingPreClosePrice = pRspQrySecuDepthMarket->UnderlyingPreClosePrice;
            field.OpenPrice = pRspQrySecuDepthMarket->OpenPrice;
            field.HighestPrice = pRspQrySecuDepthMarket->HighestPrice;
            field.LowestPrice = pRspQrySecuDepthMarket->LowestPrice;
            field.TradeVolume = pRspQrySecuDepthMarket->TradeVolume;
            field.TradeBalance = pRspQrySecuDepthMarket->TradeBalance;
            field.BidPrice1 = pRspQrySecuDepthMarket->BidPrice1;
            field.BidVolume1 = pRspQrySecuDepthMarket->BidVolume1;
            field.AskPrice1 = pRspQrySecuDepthMarket->AskPrice1;
            field.AskVolume1 = pRspQrySecuDepthMarket->AskVolume1;
            field.BidPrice2 = pRspQrySecuDepthMarket->BidPrice2;
            field.BidVolume2 = pRspQrySecuDepthMarket->BidVolume2;
            field.AskPrice2 = pRspQrySecuDepthMarket->AskPrice2;
            field.AskVolume2 = pRspQrySecuDepthMarket->AskVolume2;
            field.BidPrice3 = pRspQrySecuDepthMarket->BidPrice3;
            field.BidVolume3 = pRspQrySecuDepthMarket->BidVolume3;
            field.AskPrice3 = pRspQrySecuDepthMarket->AskPrice3;
            field.AskVolume3 = pRspQrySecuDepthMarket->AskVolume3;
            field.BidPrice4 = pRspQrySecuDepthMarket->BidPrice4;
            field.BidVolume4 = pRspQrySecuDepthMarket->BidVolume4;
            field.AskPrice4 = pRspQrySecuDepthMarket->AskPrice4;
            field.AskVolume4 = pRspQrySecuDepthMarket->AskVolume4;
            field.BidPrice5 = pRspQrySecuDepthMarket->BidPrice5;
            field.BidVolume5 = pRspQrySecuDepthMarket->BidVolume5;
            field.AskPrice5 = pRspQrySecuDepthMarket->AskPrice5;
            field.AskVolume5 = pRspQrySecuDepthMarket->AskVolume5;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQrySecuDepthMarket(field, rspInfo, nRequestID, bIsLast);
    }

    // 组合合约拆分合并查询应答
    internal static unsafe void OnRspQryCombActionInstrument(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryCombActionInstrumentField* pRspQryCombActionInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // Mixes string and byte members: identifiers and CombStrategyID go through
        // PtrCharToString, while the two direction codes are single bytes.
        CSHSInsRspQryCombActionInstrumentField field = null;
        if (pRspQryCombActionInstrument != null)
        {
            field = new CSHSInsRspQryCombActionInstrumentField();
            field.AccountID = CCLRTools.PtrCharToString(pRspQryCombActionInstrument->AccountID);
            field.ExchangeID = CCLRTools.PtrCharToString(pRspQryCombActionInstrument->ExchangeID);
            field.InstrumentID = CCLRTools.PtrCharToString(pRspQryCombActionInstrument->InstrumentID);
            // Direction and SecondDirection are copied as raw sbyte codes.
            field.Direction = pRspQryCombActionInstrument->Direction;
            field.SecondDirection = pRspQryCombActionInstrument->SecondDirection;
            field.CombStrategyID = CCLRTools.PtrCharToString(pRspQryCombActionInstrument->CombStrategyID);
            field.CombMarginCoeff = pRspQryCombActionInstrument->CombMarginCoeff;
            field.PriorityLevel = pRspQryCombActionInstrument->PriorityLevel;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryCombActionInstrument(field, rspInfo, nRequestID, bIsLast);
    }

    // 银期转账应答
    internal static unsafe void OnRspTransfer(CCLRHSInsTraderSpi_impl* p, CHSInsRspTransferField* pRspTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // A transfer reply keeps its amount as a double and its type and currency as single bytes.
        CSHSInsRspTransferField field = null;
        if (pRspTransfer != null)
        {
            field = new CSHSInsRspTransferField();
            field.AccountID = CCLRTools.PtrCharToString(pRspTransfer->AccountID);
            field.TransferSerialID = pRspTransfer->TransferSerialID;
            field.BankID = CCLRTools.PtrCharToString(pRspTransfer->BankID);
            field.TransferType = pRspTransfer->TransferType;
            field.OccurBalance = pRspTransfer->OccurBalance;
            field.CurrencyID = pRspTransfer->CurrencyID;
            // TransferOccasion is the only text member besides AccountID and BankID, and it is
            // converted the same way.
            field.TransferOccasion = CCLRTools.PtrCharToString(pRspTransfer->TransferOccasion);
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspTransfer(field, rspInfo, nRequestID, bIsLast);
    }

    // 银期转账流水查询应答
    internal static unsafe void OnRspQryTransfer(CCLRHSInsTraderSpi_impl* p, CHSInsTransferField* pTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // Fills the fuller CSHSInsTransferField, which carries more members than the transfer
        // reply above, from a CHSInsTransferField pointer.
        CSHSInsTransferField field = null;
        if (pTransfer != null)
        {
            field = new CSHSInsTransferField();
            field.AccountID = CCLRTools.PtrCharToString(pTransfer->AccountID);
            field.TransferSerialID = pTransfer->TransferSerialID;
            field.BankID = CCLRTools.PtrCharToString(pTransfer->BankID);
            // BankName, BusinessName and Remarks are further char data converted to strings; the
            // balances, time and dates below are copied as numbers.
            field.BankName = CCLRTools.PtrCharToString(pTransfer->BankName);
            field.BusinessName = CCLRTools.PtrCharToString(pTransfer->BusinessName);
            field.OccurBalance = pTransfer->OccurBalance;
            field.PostBalance = pTransfer->PostBalance;
            field.TransferTime = pTransfer->TransferTime;
            // TransferStatus and TransferSource are one-byte codes kept as sbyte.
            field.TransferStatus = pTransfer->TransferStatus;
            field.TransferSource = pTransfer->TransferSource;
            field.Remarks = CCLRTools.PtrCharToString(pTransfer->Remarks);
            field.CurrencyID = pTransfer->CurrencyID;
            field.OrderSourceDate = pTransfer->OrderSourceDate;
            field.TradingDay = pTransfer->TradingDay;
            field.TransferOccasion = CCLRTools.PtrCharToString(pTransfer->TransferOccasion);
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryTransfer(field, rspInfo, nRequestID, bIsLast);
    }

    // 查询银行账户余额应答
    internal static unsafe void OnRspQueryBankBalance(CCLRHSInsTraderSpi_impl* p, CHSInsRspQueryBankBalanceField* pRspQueryBankBalance, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // The bank balance reply holds just an account string and an int serial number, so only
        // two members are copied.
        CSHSInsRspQueryBankBalanceField field = null;
        if (pRspQueryBankBalance != null)
        {
            field = new CSHSInsRspQueryBankBalanceField();
            field.AccountID = CCLRTools.PtrCharToString(pRspQueryBankBalance->AccountID);
            // TransferSerialID is an int copied straight across.
            field.TransferSerialID = pRspQueryBankBalance->TransferSerialID;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQueryBankBalance(field, rspInfo, nRequestID, bIsLast);
    }

    // 查询银行账户应答
    internal static unsafe void OnRspQueryBankAccount(CCLRHSInsTraderSpi_impl* p, CHSInsRspQueryBankAccountField* pRspQueryBankAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        CSHSInsRspQueryBankAccountField field = null;
        if (pRspQueryBankAccount != null)
        {
            field = new CSHSInsRspQueryBankAccountField();
            field.AccountID = CCLRTools.PtrCharToString(pRspQueryBankAccount->AccountID);
            // BankAccountID, BankID and BankName are all converted from native char data;
            // CurrencyID is the one byte-valued member.
            field.BankAccountID = CCLRTools.PtrCharToString(pRspQueryBankAccount->BankAccountID);
            field.BankID = CCLRTools.PtrCharToString(pRspQueryBankAccount->BankID);
            field.BankName = CCLRTools.PtrCharToString(pRspQueryBankAccount->BankName);
            field.CurrencyID = pRspQueryBankAccount->CurrencyID;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQueryBankAccount(field, rspInfo, nRequestID, bIsLast);
    }

    // 资金划转应答
    internal static unsafe void OnRspFundTrans(CCLRHSInsTraderSpi_impl* p, CHSInsRspFundTransField* pRspFundTrans, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        // This reply has a single int member, so a null pRspFundTrans is the only way the receiver
        // gets no serial number.
        CSHSInsRspFundTransField field = null;
        if (pRspFundTrans != null)
        {
            field = new CSHSInsRspFundTransField();
            field.FundTransSerialID = pRspFundTrans->FundTransSerialID;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspFundTrans(field, rspInfo, nRequestID, bIsLast);
    }

    // 资金流水查询应答
    internal static unsafe void OnRspQryFundFlow(CCLRHSInsTraderSpi_impl* p, CHSInsRspQryFundFlowField* pRspQryFundFlow, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        CSHSInsRspQryFundFlowField field = null;
        if (pRspQryFundFlow != null)
        {
            field = new CSHSInsRspQryFundFlowField();
            field.AccountID = CCLRTools.PtrCharToString(pRspQryFundFlow->AccountID);
            field.FundSerialID = pRspQryFundFlow->FundSerialID;
            field.TradingDay = pRspQryFundFlow->TradingDay;
            // CurrDate and CurrTime are ints copied unchanged, as are TradingDay and FundSerialID.
            field.CurrDate = pRspQryFundFlow->CurrDate;
            field.CurrTime = pRspQryFundFlow->CurrTime;
            field.BusinessName = CCLRTools.PtrCharToString(pRspQryFundFlow->BusinessName);
            field.OccurBalance = pRspQryFundFlow->OccurBalance;
            field.PostBalance = pRspQryFundFlow->PostBalance;
            field.CurrencyID = pRspQryFundFlow->CurrencyID;
            // Remarks is the last text member; CurrencyID above stays a one-byte code.
            field.Remarks = CCLRTools.PtrCharToString(pRspQryFundFlow->Remarks);
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryFundFlow(field, rspInfo, nRequestID, bIsLast);
    }

    // 客户通知查询应答
    internal static unsafe void OnRspQryClientNotice(CCLRHSInsTraderSpi_impl* p, CHSInsClientNoticeField* pClientNotice, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        CSHSInsClientNoticeField field = null;
        if (pClientNotice != null)
        {
            field = new CSHSInsClientNoticeField();
            field.AccountID = CCLRTools.PtrCharToString(pClientNotice->AccountID);
            // MsgBody and MsgTitle are converted from native char data like every other text
            // member in these handlers.
            field.MsgBody = CCLRTools.PtrCharToString(pClientNotice->MsgBody);
            field.MsgTitle = CCLRTools.PtrCharToString(pClientNotice->MsgTitle);
            // MsgType is a one-byte code, and MsgDate and MsgTime are ints, all copied as they
            // are.
            field.MsgType = pClientNotice->MsgType;
            field.MsgDate = pClientNotice->MsgDate;
            field.MsgTime = pClientNotice->MsgTime;
        }
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryClientNotice(field, rspInfo, nRequestID, bIsLast);
    }

    // 交易账户风控信息查询应答
    internal static unsafe void OnRspQryTradingAccountRisk(CCLRHSInsTraderSpi_impl* p, CHSInsTradingAccountRiskField* pTradingAccountRisk, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CSHSInsRspInfoField rspInfo = null;
        if (pRspInfo != null)
        {
            rspInfo = new CSHSInsRspInfoField();
            rspInfo.ErrorID = pRspInfo->ErrorID;
            rspInfo.ErrorMsg = CCLRTools.PtrCharToString(pRspInfo->ErrorMsg);
        }
        CSHSInsTradingAccountRiskField field = null;
        if (pTradingAccountRisk != null)
        {
            field = new CSHSInsTradingAccountRiskField();
            field.AccountID = CCLRTools.PtrCharToString(pTradingAccountRisk->AccountID);
            field.ExchangeID = CCLRTools.PtrCharToString(pTradingAccountRisk->ExchangeID);
            field.InstrumentID = CCLRTools.PtrCharToString(pTradingAccountRisk->InstrumentID);
            field.ProductID = CCLRTools.PtrCharToString(pTradingAccountRisk->ProductID);
            // TradingRiskID is converted to a string here, while RiskFlag and TradingRiskType
            // below stay single bytes.
            field.TradingRiskID = CCLRTools.PtrCharToString(pTradingAccountRisk->TradingRiskID);
            field.RiskFlag = pTradingAccountRisk->RiskFlag;
            field.TradingRiskType = pTradingAccountRisk->TradingRiskType;
            field.RiskContent = CCLRTools.PtrCharToString(pTradingAccountRisk->RiskContent);
        }
        // Last dispatch in this set: the receiver's OnRspQryTradingAccountRisk gets the copied
        // risk record, which may be null, together with the error info, request id and last flag.
        GetSpi((SpiRoot*)((byte*)p + 4)).OnRspQryTradingAccountRisk(field, rspInfo, nRequestID, bIsLast);
    }
}
