/*
 * One-way converter that shows the product name for a product account string, looked up among
 * ClientService's loaded products. Blank input or an unknown account shows an empty string.
 */
using System;
using System.Linq;
using System.Windows.Data;

using Prironor.Business.Core.Services;

namespace Prironor.Plugin.Trade.Converter
{
    class ProductNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var prodAccount = value as string;
            if (string.IsNullOrWhiteSpace(prodAccount))
                return string.Empty;
            // The first match wins if several products share an account; the list is searched
            // again on every conversion.
            var product = ClientService.GetInstance().AllProducts.FirstOrDefault(x => x.ProdAccount == prodAccount);
            if (product == null)
                return string.Empty;
            return product.ProductName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
