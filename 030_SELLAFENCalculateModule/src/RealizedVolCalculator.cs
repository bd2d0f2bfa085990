/*
 * Computes historical volatility of an underlying price series in three separate ways. The first
 * is a rolling window per window length: an annualized sample standard deviation of log returns,
 * seeded by the list-based constructors and advanced one price at a time by GetVols through
 * SumList, SquareSumList, Caches, Vols and LastPrice. The second is an expanding window over
 * 100-times log returns, seeded by the single-list constructor and advanced by GetHighFreqHisVol
 * through Sum, SquareSum, Period, FirstNumber and LastPrice. The third is a static entry point
 * that hands open, close, high and low series to the estimator chosen by an enum value. LastPrice
 * is the only state the two instance paths share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;//在.NET中，为了对性能进行优化，对字符串操作类StringBuilder进行了改进
using System.Runtime.CompilerServices;//针对公共语言运行库（CLR）特性提供支持，这些特性由编译器用于优化属性访问的实现。

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 实现历史波动率的实时计算引擎
    /// </summary>
    public class RealizedVolCalculator
    {
        /// <summary>
        /// 父类属性多个参数在子类中重复使用
        /// </summary>
        protected double LastPrice { get; set; }//标的资产价格,在行情接收中实现

        /// <summary>
        /// Running sum of every 100-times log return taken so far by the expanding-window path.
        /// </summary>
        protected double Sum { get; set; }

        protected double SquareSum { get; set; }

        /// <summary>
        /// Count of valid prices taken by the expanding-window path; it picks the seeding branch in
        /// GetHighFreqHisVol and sets the divisors there.
        /// </summary>
        protected int Period { get; set; }

        /// <summary>
        /// First valid price; it is used only when the third price arrives, as the base of the
        /// first of two returns.
        /// </summary>
        protected double FirstNumber { get; set; }

        /// <summary>
        /// Latest expanding-window result; GetHighFreqHisVol recomputes it once at least three
        /// prices are in.
        /// </summary>
        protected double RealizedHighFreqVol { get; set; }


        /// <summary>
        /// For window i, the sum of the most recent log returns, at most Periods[i]-1 of them
        /// between calls; GetVols adds the new return to reach a full window before computing.
        /// </summary>
        protected List<double> SumList { get; set; }

        protected List<double> SquareSumList { get; set; }

        /// <summary>
        /// Window lengths counted in returns; index i lines up with SumList, SquareSumList, Caches,
        /// Vols and PeriodsCountAnnual.
        /// </summary>
        protected List<int> Periods { get; set; }

        /// <summary>
        /// Per-window count whose square root annualizes each vol; only the three-argument
        /// constructor sets it, and GetVols does nothing without it.
        /// </summary>
        protected List<int> PeriodsCountAnnual { get; set; }

        /// <summary>
        /// Copy of the seed prices, extended by GetVols only when it exists, that is, when a
        /// constructor got two or more prices.
        /// </summary>
        private List<double> Prices { get; set; }

        /// <summary>
        /// Per-window volatility series, oldest first; GetVols appends to it and returns this same
        /// object.
        /// </summary>
        public List<List<double>> Vols { get; set; }

        /// <summary>
        /// Per-window queue of the most recent log returns, holding at most Periods[i] of them; its
        /// head is the return that leaves the window next.
        /// </summary>
        public List<Queue<double>> Caches { get; set; }

        /// <summary>
        /// 构造函数1
        /// </summary>
        /// <param name="prices">标的资产行情序列,从早到晚,从左到右</param>
        /// <param name="periods">统计周期列表</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RealizedVolCalculator(List<double> prices, List<int> periods)//
        {
            // This constructor leaves PeriodsCountAnnual null, so GetVols on such an instance
            // returns Vols without advancing any window.
            Periods = periods;

            SumList = new List<double>();
            SquareSumList = new List<double>();

            this.Vols = new List<List<double>>();
            this.Caches = new List<Queue<double>>();
            for (int i = 0; i < Periods.Count; ++i)
            {
                int curPeriod = Periods[i];

                // No prices, or a window shorter than two returns, still gets empty entries so
                // that every list stays index-aligned with Periods.
                if (null == prices || prices.Count < 1 || curPeriod <= 1)
                {
                    LastPrice = 0;
                    SumList.Add(0);
                    SquareSumList.Add(0);
                    this.Caches.Add(new Queue<double>());
                    this.Vols.Add(new List<double>());
                }
                else if (1 == prices.Count)
                {
                    // One price yields no return; it only seeds LastPrice so that the next GetVols
                    // call can form the first return.
                    LastPrice = prices[0];
                    SumList.Add(0);
                    SquareSumList.Add(0);
                    this.Caches.Add(new Queue<double>());
                    this.Vols.Add(new List<double>());
                }
                else
                {
                    double sum = 0;
                    double squareSum = 0;

                    // With n = curPeriod returns, t*SS - t1*S*S equals (SS - S*S/n)/(n-1), the
                    // sample variance; for example, n = 3 gives t = 1/2 and t1 = 1/6.
                    double t = 1.0 / (curPeriod - 1.0);
                    double t1 = t / (curPeriod);
                    // Scales a per-step deviation to a yearly one using 245 trading days.
                    double adjust = Math.Sqrt(245);

                    double value = 0;
                    int periodCount = 0;

                    Queue<double> cache = new Queue<double>();
                    List<double> vol = new List<double>();

                    Prices = new List<double>();
                    Prices.Add(prices[0]);
                    // With curPeriod 3 and five prices (returns r1..r4), vols are emitted at j = 3
                    // over r1..r3 and at j = 4 over r2..r4, so the window gets prices.Count -
                    // curPeriod vols.
                    for (int j = 1; j < prices.Count; ++j)
                    {
                        Prices.Add(prices[j]);
                        value = Math.Log(prices[j] / prices[j - 1]);

                        //更新缓存cache中的数据
                        cache.Enqueue(value);
                        sum += value;
                        squareSum += value * value;
                        periodCount++;
                        // Keeps only the last curPeriod returns, so GetVols later finds the
                        // window's oldest return at the head of the queue.
                        if (cache.Count > curPeriod)
                        {
                            cache.Dequeue();
                        }

                        // After emitting, the window's oldest return, the one based on
                        // prices[j-curPeriod], is removed, so the sums carry curPeriod-1 returns
                        // into the next step.
                        if (periodCount >= curPeriod)
                        {
                            vol.Add(Math.Sqrt(t * squareSum - t1 * sum * sum) * adjust);
                            value = Math.Log(prices[j - curPeriod + 1] / prices[j - curPeriod]);
                            sum -= value;
                            squareSum -= value * value;
                            periodCount--;
                        }
                    }

                    // The newest price becomes the base of the next return computed in GetVols.
                    this.LastPrice = prices.Last();
                    this.Caches.Add(cache);
                    this.SumList.Add(sum);
                    this.SquareSumList.Add(squareSum);
                    this.Vols.Add(vol);
                }

            }
        }




       /// <summary> 构造函数1.0.1 用于计算单日的历史波动率
       /// 构造函数 提供期权的标的资产指定时间的价格序列，用于设定氟波计算的初始值
       /// </summary>
       /// <param name="prices">标的资产行情序列,从早到晚,从左到右</param>
       ///
       [MethodImpl(MethodImplOptions.NoInlining)]
        public RealizedVolCalculator(List<double> prices) {
            // Everything starts at zero, so GetHighFreqHisVol begins seeding from its first valid
            // price.
            if (prices == null || prices.Count < 1)
            {
                LastPrice = 0;
                Sum = 0;
                SquareSum = 0;
                RealizedHighFreqVol = 0;
                Period = 0;
            }
            else if (1 == prices.Count)
            {
                // One price counts as the first seed; the next GetHighFreqHisVol call sets
                // LastPrice and moves Period to 2.
                FirstNumber = prices[0];
                LastPrice = prices[0];
                Period = 1;
                Sum = 0;
                SquareSum = 0;
                RealizedHighFreqVol = 0;
            }
            else
            {
                FirstNumber = prices[0];
                // Period is the price count, so there are Period-1 returns and the divisors use n
                // = Period-1; for example, four prices give three returns, t = 1/2 and t1 = 1/6.
                Period = prices.Count;
                double value = 0;
                double t = 1.0 / (Period - 2);
                double t1 = t / (Period - 1);
                // The square root of 245 annualizes only this initial value; later values from
                // GetHighFreqHisVol use an adjust of 1 and keep the 100 scale.
                double adjust = Math.Sqrt(245);

                //更新sum和squareSum
                for (int j = 1; j < prices.Count; ++j)
                {
                    value = 100 * Math.Log(prices[j] / prices[j - 1]);
                    Sum += value;
                    SquareSum += value * value;
                }

                // Sum and SquareSum hold returns scaled by 100, like those added later in
                // GetHighFreqHisVol; this intraday vol divides that scale back out.
                RealizedHighFreqVol = Math.Sqrt(t * SquareSum - t1 * Sum * Sum) * adjust / 100;
                // The newest price becomes the base of the next return in GetHighFreqHisVol.
                this.LastPrice = prices[Period - 1];
            }
        }

        
        /// <summary>
        /// Seeds the rolling-window state for the single window length periodTemp, in the same way
        /// as the two-list constructor, but annualizes with the square root of frequenceAnnual and
        /// sets PeriodsCountAnnual so that GetVols advances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RealizedVolCalculator(List<double> prices, int periodTemp, int frequenceAnnual)
        {
            this.Periods = new List<int>();
            this.Periods.Add(periodTemp);
            this.PeriodsCountAnnual = new List<int>();
            this.PeriodsCountAnnual.Add(frequenceAnnual);

            this.SumList = new List<double>();
            this.SquareSumList = new List<double>();

            this.Vols = new List<List<double>>();
            this.Caches = new List<Queue<double>>();
            // Both lists hold one element, so this loop runs once.
            for (int i = 0; i < this.Periods.Count && i < this.PeriodsCountAnnual.Count(); ++i)
            {
                int curPeriod = Periods[i];

                if (null == prices || prices.Count < 1 || curPeriod <= 1)
                {
                    this.LastPrice = 0;
                    this.SumList.Add(0);
                    this.SquareSumList.Add(0);
                    this.Caches.Add(new Queue<double>());
                    this.Vols.Add(new List<double>());
                }
                else if (1 == prices.Count)
                {
                    this.LastPrice = prices[0];
                    this.SumList.Add(0);
                    this.SquareSumList.Add(0);
                    this.Caches.Add(new Queue<double>());
                    this.Vols.Add(new List<double>());

                }
                else
                {
                    double sum = 0;
                    double squareSum = 0;

                    double t = 1.0 / (curPeriod - 1.0);
                    double t1 = t / (curPeriod);
                    // Annualization comes from the caller's count here instead of the fixed 245.
                    double adjust = Math.Sqrt(this.PeriodsCountAnnual[i]);

                    double value = 0;
                    int periodCount = 0;

                    Queue<double> cache = new Queue<double>();
                    List<double> vol = new List<double>();

                    this.Prices = new List<double>();
                    Prices.Add(prices[0]);
                    for (int j = 1; j < prices.Count; ++j)
                    {
                        Prices.Add(prices[j]);
                        value = Math.Log(prices[j] / prices[j - 1]);

                        //更新缓存cache中的数据
                        cache.Enqueue(value);
                        sum += value;
                        squareSum += value * value;
                        periodCount++;
                        if (cache.Count > curPeriod)
                        {
                            cache.Dequeue();
                        }

                        if (periodCount >= curPeriod)
                        {
                            vol.Add(Math.Sqrt(t * squareSum - t1 * sum * sum) * adjust);
                            value = Math.Log(prices[j - curPeriod + 1] / prices[j - curPeriod]);
                            sum -= value;
                            squareSum -= value * value;
                            periodCount--;
                        }
                    }

                    LastPrice = prices.Last();
                    Caches.Add(cache);
                    SumList.Add(sum);
                    SquareSumList.Add(squareSum);
                    Vols.Add(vol);
                }

            }
        }







        /// <summary>
        /// 根据传入的时间序列信息获取历史波动率
        /// 消息推送时的实时波动率
        /// </summary>
        /// <param name="open">开盘价序列,从早到晚,从左到右</param>
        /// <param name="close">收盘价序列,从早到晚,从左到右</param>
        /// <param name="high">最高价序列,从早到晚,从左到右</param>
        /// <param name="low">最低价序列,从早到晚,从左到右</param>
        /// <param name="period">统计时间长度</param>
        /// <param name="estimatorType">波动率估计方法,默认为收盘价估计法(CC)</param>
        /// <param name="tradingDays">每年的交易天数,默认为245</param>
        /// <returns>波动率序列,从早到晚,从左到右</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<double> GetLowFreqHisVol(List<double> open, List<double> close, List<double> high, List<double> low, int period, LFHVEstimator estimatorType = LFHVEstimator.CC, int tradingDays = 245) {
            IRealizedVol method;


            // Any enum value without its own case falls back to CCHVEstimator, the same as the
            // default argument.
            switch (estimatorType) {
                case LFHVEstimator.CC:method = new CCHVEstimator();
                    break;
                case LFHVEstimator.PK:method = new ParkinsonHVEstimator();
                    break;
                case LFHVEstimator.GK:method = new GarmanKlassHVEstimator();
                    break;
                case LFHVEstimator.RS:method = new RogersSatchellHVEstimator();
                    break;
                case LFHVEstimator.GKYZ:method = new GKYangZhangHVEstimator();
                    break;
                case LFHVEstimator.YZ:method = new YangZhangHVEstimator();
                    break;
                default:method = new CCHVEstimator();
                    break;

            }

            // The result is whatever CalcRV returns for these series; this method adds no checks
            // of its own.
            return method.CalcRV(open, close, high, low, period, tradingDays);
        }






        /// <summary>
        /// 获取历史波动率
        /// </summary>
        /// <param name="price">最新价格</param>
        /// <returns>当前最近日期的历史波动率</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetHighFreqHisVol(double price) {
            // A non-positive price returns 0 and changes no state, so it is not counted in Period.
            if (price <= 0)
            {
                return 0;
            }
            // Period counts the prices seen so far. The first two valid prices only seed
            // FirstNumber and LastPrice and return 0.
            if (this.Period <= 1)
            {//还未有效建立历史波动率，则需要静候两次行情数据
                // Only the very first price sets FirstNumber; the second call leaves it alone and
                // sets only LastPrice.
                if (this.Period == 0)
                {
                    this.FirstNumber = price;
                }
                this.Period++;
                this.LastPrice = price;
                return 0;
            }
            else if (this.Period == 2)
            {
                         // With two returns the sample-variance divisor n-1 is 1, so the root of
                         // the summed squared deviations is their sample standard deviation; for
                         // example, returns 1 and 3 have a mean of 2 and give sqrt(2).
                         double z = 1.0;

                double dayMinuteRet = 100 * Math.Log(this.LastPrice / this.FirstNumber);
                double nightRet = 100 * Math.Log(price / this.LastPrice);
                double avgMeanRet = (dayMinuteRet + nightRet) / 2.0;

                //以两段收益率相对其均值的离差计算标准差
                this.RealizedHighFreqVol = Math.Sqrt((dayMinuteRet - avgMeanRet) * (dayMinuteRet - avgMeanRet) +
                                                     (nightRet - avgMeanRet) * (nightRet - avgMeanRet));
                this.RealizedHighFreqVol *= z;

                // Seeds the expanding sums with both returns, so later calls continue from n = 2.
                this.Sum = dayMinuteRet + nightRet;
                this.SquareSum = dayMinuteRet * dayMinuteRet + nightRet * nightRet;
                this.Period++;

                this.LastPrice = price;
            }
            else
            {
                // Period is increased first so that it counts the new price; with Period prices
                // there are Period-1 returns, hence t = 1/(Period-2); for example, the fourth
                // price gives t = 1/2 and t1 = 1/6.
                this.Period++;
                double value = 0;
                double t = 1.0 / (this.Period - 2);
                double t1 = t / (this.Period - 1);
                // An adjust of 1 leaves the result on the 100-times scale and not annualized.
                double adjust = 1;
                value = 100 * Math.Log(price / LastPrice);

                Sum += value;
                SquareSum += value * value;
                // No return is ever removed, so each call measures all returns since the first
                // price.
                this.RealizedHighFreqVol = Math.Sqrt(t * this.SquareSum - t1 * this.Sum * this.Sum) * adjust;

                this.LastPrice = price;
            }

            return this.RealizedHighFreqVol;
        }

        /// <summary>
        /// 根据最新价更新计算的波动率并返回
        /// </summary>
        /// <param name="newPrice">最新价</param>
        /// <returns>更新后的波动率</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<List<double>> GetVols(double newPrice) {
            // A NaN or near-zero price leaves all state untouched and returns the current series.
            if (double.IsNaN(newPrice) || newPrice < 1e-8 )
            {//价格非法或者本轮期权链中该行情非法
                return this.Vols;
            }

            // After a seed with no prices, the first valid price only sets LastPrice and produces
            // no return.
            if (LastPrice <= 1e-8)
            {//还未有效建立历史波动率，则需要静候两次行情数据
                LastPrice = newPrice;
                return this.Vols;
            }

            // Requires PeriodsCountAnnual, which only the three-argument constructor sets.
            if (null != Periods && null != PeriodsCountAnnual)
            {
                if (null != Prices)
                {
                    Prices.Add(newPrice);
                }
                for (int i = 0; i < Periods.Count && i < PeriodsCountAnnual.Count(); ++i)
                {
                    // The old sums are saved so that a rejected update can be undone.
                    double curSum = SumList[i];
                    double curSquareSum = SquareSumList[i];

                    double t = 1.0 / (Periods[i] - 1);
                    double t1 = t / Periods[i];

                    // Every window uses the same return, since LastPrice is only updated after the
                    // loop.
                    double value = Math.Log(newPrice / LastPrice);

                    SumList[i] += value;
                    SquareSumList[i] += value * value;

                    // cache ends up referring to the stored Caches[i], so enqueuing through it
                    // changes the calculator's state.
                    Queue<double> cache = new Queue<double>();
                    cache = Caches[i];
                    double adjust = Math.Sqrt(PeriodsCountAnnual[i]);

                    // A vol is produced once the cache and the new return together hold
                    // Periods[i] returns. Before that, the return is only cached and summed.
                    if ((cache.Count + 1) >= Periods[i])
                    {//因为更新缓存在此函数后再做,因此这里的条件还是cache.Count>periods,但代码具有商定意义:相等的时候已经缓存了需要的数据量
                        //需要计算波动率

                        //防止异常数据影响波动率的计算
                        double _vol = t * SquareSumList[i] - t1 * SumList[i] * SumList[i];
                        // The sums for window i are restored, and the return leaves the method:
                        // windows after i skip this price and LastPrice is not moved to it.
                        if (_vol < 1e-8 || double.IsNaN(_vol) || double.IsInfinity(_vol))
                        {
                            //回退本次异常数据
                            SumList[i] = curSum;
                            SquareSumList[i] = curSquareSum;

                            return this.Vols;
                        }

                        //缓存数据
                        cache.Enqueue(value);
                        // The queue is trimmed to the full window that was just used for the vol.
                        if (cache.Count > Periods[i])
                        {
                            cache.Dequeue();
                        }
                        // For example, with Periods[i] = 3, cache r1,r2,r3 and sums r2+r3: the new
                        // return r4 gives a vol over r2..r4, the cache becomes r2,r3,r4, and
                        // removing the head r2 leaves r3+r4 for the next call.
                        double headValue = cache.FirstOrDefault();
                        SumList[i] -= headValue;
                        SquareSumList[i] -= headValue * headValue;
                        double vol = Math.Sqrt(_vol) * adjust;
                        Vols[i].Add(vol);
                    }
                    else
                    {
                        // While the window is filling, the return is only cached and added to the
                        // sums; no vol is produced.
                        cache.Enqueue(value);
                    }
                }
                // LastPrice moves only after every window has used the same base price.
                LastPrice = newPrice;

            }

            return this.Vols;
        }






    }
}
