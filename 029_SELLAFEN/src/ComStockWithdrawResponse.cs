/*
 * Response whose body is a list of per-order stock withdraw results.
 */
using System.Collections.Generic;

namespace SELLAFEN
{
    public class ComStockWithdrawResponse:Response
    {
        public List<StockWithdrawResponse> stockWithdrawResponses { get; set; }
    }
}
