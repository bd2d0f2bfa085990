namespace SELLAFEN.OptionTOfferManger
{
    public partial class OptionTOfferQuoteMonitorRegion
    {
        /// <summary>Name of the window template the region opens in (set by the constructor).</summary>
        public string DefaultWindowTemplateName { get; set; }

        // The settings file's name is hidden in the shipped code; it is not recovered here.
        private static readonly string d60kiRiieQ = "#" + nameof(d60kiRiieQ);

        /// <summary>Loads the option contracts the board starts from (Init stops when there are none).</summary>
        private void InitDefaultSettings()
        {
            GetProductList();
        }
    }
}
