using Google.Protobuf;
using Prironor.StrategyOrder.Official.Grid;
using Xunit;

namespace Prironor.Tests.AlgoOrder
{
    /// <summary>
    /// The grid settings a grid, combo grid or loop order (045) sends as the command's TriggerExtraParam
    /// are read back by the command list (056 GridCmd/LoopCmd/ComboGridCmd) with GridOrderModelProto.Parser;
    /// the grid levels a running command reports come back to 056 as GridInfoProto.
    /// </summary>
    public class GridOrderModelProtoTests
    {
        [Fact]
        public void GridSettingsSentWithACommandReadBackTheSame()
        {
            var sent = new GridOrderModelProto
            {
                ExchangeType = "F1", OperatorNo = "8001", FundAccount = "70001", Contract = "IF2412", HedgeFlag = "0", OCFlag = "1",
                Price = 3850.2, EntrustAmount = 2, EntrustBs = "1", Trigger = TriggerType.Traded, GridCount = 5,
                LongTick = 10, ShortTick = 10, PreTick = 100000, PriceStep = 0.2, EnableLoss = true, LossPrice = 3840.0,
                LoopCount = int.MaxValue, Interval = 2.0, StartTime = 93000, EndTime = 150000, MinLimitedAmount = 1, EnableOnlyOne = true
            };

            byte[] bytes = sent.ToByteArray();
            Assert.Equal(sent.CalculateSize(), bytes.Length);
            GridOrderModelProto read = GridOrderModelProto.Parser.ParseFrom(bytes);

            Assert.True(sent.Equals(read));
            Assert.Equal(TriggerType.Traded, read.Trigger);
            Assert.Equal(3840.0, read.LossPrice);
            Assert.True(read.EnableOnlyOne);
        }

        [Fact]
        public void GridLevelsReportedByARunningGridReadBackInOrder()
        {
            var report = new GridInfoProto();
            report.Grids.Add(new GridStatus { Index = 0, Price = 3850.2, Volume = 2, OrderVol = 2 });
            report.Grids.Add(new GridStatus { Index = 1, Price = 3848.2, Volume = 2, TotalTradedVol = 1, AveragePrice = 3848.0 });

            GridInfoProto read = GridInfoProto.Parser.ParseFrom(report.ToByteArray());

            Assert.Equal(2, read.Grids.Count);
            Assert.Equal(report.Grids[1], read.Grids[1]);
            Assert.Equal(0, read.Grids[0].Index);
        }
    }
}
