namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// The values are char codes, so the enum underlying numbers are those characters' codes, and
    /// '9' and 'S' share the same description.
    /// </summary>
    public enum OptPriceType
    {
        PRICETYPE_FIXED      =   '0',	//指定价 Fixed
        PRICETYPE_OPP        =   '1',	//对手价 Opposite counterparty  
        PRICETYPE_QUEUE      =   '2',	//排队价 Queue  
        PRICETYPE_MKT2LIMT   =   '3',	//市价转限价 Market to Limit  
        PRICETYPE_1MKTFAK    =   '4',	//市价即成转撤销 Market to FAK
        PRICETYPE_1MKTFOK    =   '5',	//市价全成转撤销 Market to FOK
        PRICETYPE_2MKTFOK    =   '6',	//剩余转限价FOK Rest to Limit FOK
        PRICETYPE_2MKTFAK    =   '7',	//剩余转限价FAK Rest to Limit FAK
        PRICETYPE_2MKT5FAK   = '8',	//5档即成剩撤 5 to FAK
        PRICETYPE_2MKTSELFLIMT  = '9',	//本方最优 Best of Own Side
        PRICETYPE_2OPPOPTIMAL   = 'Q',	//对方最优 Best of Opposite Side
        PRICETYPE_2SELFOPTIMAL  = 'S',	//本方最优 Best of Own Side
    }
}
