/*
 * Checks that SpreadCalcCompiler turns a text formula in the leg prices p1, p2 and p3 into a
 * callable calculator. It must refuse formulas naming anything beyond the legs and Math before
 * compiling them, and pass compiler errors back with a null calculator.
 */
using Prironor.DataModel.UserComb.Spread;
using Xunit;

namespace Prironor.Tests.DataModel
{
    public class SpreadCalcCompilerTests
    {
        [Fact]
        public void SpreadFormulaIsEvaluatedFromTheLegPrices()
        {
            Assert.True(new SpreadCalcCompiler().Compile("p1 - 2 * p2 + Math.Max(p3, 1)", out IUserCombSpreadCalc calc, out string error), error);

            // With p1 = 100, p2 = 48 and p3 = 3, the result is 100 − 96 + Max(3, 1) = 7.
            Assert.Equal(100 - 2 * 48 + 3, calc.Calculate(100, 48, 3), 9);
        }

        [Fact]
        public void FormulaNamingAnythingButLegsAndMathIsRefusedUncompiled()
        {
            Assert.False(new SpreadCalcCompiler().Compile("p1 - System.IO.File.Exists(p2)", out IUserCombSpreadCalc calc, out string error));

            Assert.Null(calc);
            // The refusal carries this fixed message instead of a compiler error, showing the
            // formula never reached the compiler.
            Assert.Equal("Unsupported spread formula.", error);
        }

        [Fact]
        public void FormulaThatDoesNotCompileReturnsTheCompilerError()
        {
            Assert.False(new SpreadCalcCompiler().Compile("p1 - * p2", out IUserCombSpreadCalc calc, out string error));

            Assert.Null(calc);
            Assert.Contains("error CS", error);
        }
    }
}
