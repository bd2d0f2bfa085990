/*
 * A BatchOrderView subclass that adds nothing to the base view.
 */
namespace Prironor.Plugin.Trade.View.Sopt {
    public class OptBatchOrderView : Prironor.Plugin.Trade.UC.BatchOrderView {
        public OptBatchOrderView() {
        }
    }
}
