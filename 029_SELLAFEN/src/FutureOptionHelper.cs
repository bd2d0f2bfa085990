/*
 * Maps a one-character product code to a ProductClassType value.
 */
namespace SELLAFEN
{
    public class FutureOptionHelper
    {
        /// <summary>
        /// 产品类型转换 '1' 期货 '2' 期权 '3' 股票期权
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public static ProductClassType ProductTranslate(char product)
        {
            switch (product)
            {
                case '1':
                    return ProductClassType.Futures;
                case '2':
                    return ProductClassType.Option;
                case '3':
                    return ProductClassType.StockOption;
                // Any unrecognised code, including '1', is treated as futures.
                default:
                    return ProductClassType.Futures;
            }
        }
    }
}
