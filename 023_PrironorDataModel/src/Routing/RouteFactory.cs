/*
 * Turns a response code into a route object: the code is split into parts, and the number of parts
 * picks which route type is built.
 */
namespace Routing
{
    using System.Linq;
    using System.Runtime.CompilerServices;
    using RouteContracts;
    using Routes;
    using Routes2;
    using Prironor.DataModel.Rsponse;

    // <summary>.
    // 共通工具方法函数类.
    // </summary>
    internal class RouteFactory
    {
        // <summary>.
        // 解析并转换Response Code.
        // </summary>
        // <param name="code">response code</param>
        // <returns>转换结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IRoute Create(string code)
        {
            var codes = CodeParseHelper.Parse(code);
            // One part builds a route that takes no part of the code. Two parts are passed in
            // order to PairRoute. Any other count returns null, so callers must check for it.
            if (codes.Count() == 1)
            {
                return new SinglePartRoute();
            }
            else if (codes.Count() == 2)
            {
                return new PairRoute(codes[0], codes[1]);
            }

            return null;
        }
    }
}
