/*
 * Decodes one pushed quote from the "hq" string into flat properties. Parser first copies error_no
 * and error_info, then takes the first character of hq as QuoteType. Only when that character is
 * '0' does it read a five-character length header, cut out the comma-separated record that follows
 * and fill the price, status and five-level order-book fields. For any other type, every property
 * besides the error fields and QuoteType keeps its constructor or earlier value.
 */
using System.Linq;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 推送返回1.1
    /// </summary>
    public class Push11:IApiRsp
    {
        /// <summary>
        /// 行情类型,0是现货 2是期权 1是期货
        /// </summary>
        public char QuoteType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 交易所类型 10沪市A股 11沪市B股 20深圳A股 21深圳B股 33上海期货 34大连期货 35 郑州期货
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public double LatestPrice { get; set; }

        /// <summary>
        /// 昨收价
        /// </summary>
        public double YdClosePrice { get; set; }

        /// <summary>
        /// 交易状态
        /// </summary>
        public char ExStatus { get; set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPrice { get; set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPrice { get; set; }

        /// <summary>
        /// 成交总额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 成交总量
        /// </summary>
        public double BusinessAmount { get; set; }

        /// <summary>
        /// 委托买价
        /// </summary>
        public double[] BuyPrice { get; set; }

        /// <summary>
        /// 委托卖价
        /// </summary>
        public double[] SellPrice { get; set; }

        /// <summary>
        /// 委托买量
        /// </summary>
        public int[] BuyVolume { get; set; }

        /// <summary>
        /// 委托卖量
        /// </summary>
        public int[] SellVolume { get; set; }

        /// <summary>
        /// 错误编码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// The four arrays are allocated here with five slots each, so Parser can write levels by
        /// index without allocating. Until a full record is parsed, every level reads as 0.
        /// </summary>
        public Push11()
        {
            Code=string.Empty;
            BuyPrice=new double[5];
            SellPrice=new double[5];
            BuyVolume=new int[5];
            SellVolume=new int[5];
        }

        /// <summary>
        /// 解析函数
        /// </summary>
        public void Parser(IT2UnPacker unPacker,IT2DataHandler t2 = null)
        {
            // Both error fields are read on every call, whatever the quote type turns out to be.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            var hq = unPacker.GetStr("hq", "");
            // The first character is the quote type. An empty hq (the GetStr default) gives '\0'
            // through FirstOrDefault, so the '0' branch is skipped.
            QuoteType = hq != null ? hq.FirstOrDefault() : ' ';
            if (QuoteType == '0')
            {
                // Characters 1 to 5 hold the record length as padded text, and the record starts
                // at index 6. For example, hq "0   2110,600000,12.5,12.3,T" gives header "   21",
                // which trims to 21. Substring(6, 21) then gives "10,600000,12.5,12.3,T", which is
                // five fields, so the depth block below is skipped.
                var sLen = hq.Substring(1, 5).Trim();
                int len;
                int.TryParse(sLen, out len);
                var record = hq.Substring(6, len).Split(',');
                ExchangeType = record[0];
                Code = record[1];
                double val;
                // A field that does not parse leaves val at 0, so a bad price is stored as 0
                // rather than raising an error.
                double.TryParse(record[2],out val);
                LatestPrice = val;
                double.TryParse(record[3],out val);
                YdClosePrice = val;
                ExStatus = record[4].FirstOrDefault();
                // At least 30 fields are needed, because the block reads indices 5 to 28. These
                // are high, low, turnover and volume, then buy prices 9-13, sell prices 14-18, buy
                // volumes 19-23 and sell volumes 24-28. With fewer fields, these properties and
                // the arrays keep their earlier values.
                if (record.Length >= 30)
                {
                    double.TryParse(record[5],out val);
                    HighPrice = val;
                    double.TryParse(record[6],out val);
                    LowPrice = val;
                    double.TryParse(record[7],out val);
                    BusinessBalance = val;
                    double.TryParse(record[8],out val);
                    BusinessAmount = val;

                    for (var i = 0; i < 5; i++)
                    {
                        double.TryParse(record[9 + i],out val);
                        BuyPrice[i] = val;
                    }

                    for (var i = 0; i < 5; i++)
                    {
                        double.TryParse(record[14 + i],out val);
                        SellPrice[i] = val;
                    }

                    // Volumes are parsed as double and truncated by the cast, so "1500.0" gives
                    // 1500 and "99.9" gives 99. An unparsable entry gives 0.
                    for (var i = 0; i < 5; i++)
                    {
                        double.TryParse(record[19 + i],out val);
                        BuyVolume[i] = (int) val;
                    }

                    for (var i = 0; i < 5; i++)
                    {
                        double.TryParse(record[24 + i],out val);
                        SellVolume[i] = (int) val;
                    }
                }
            }
        }
    }
}
