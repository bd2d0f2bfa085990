/*
 * Tests AutoCompleteSource, which picks the items a control offers. For a combo box, empty text
 * gives the provider's full collection and typed text its filtered suggestions; for a text box,
 * empty text gives null. FindExact returns the item whose named property equals the typed text
 * ignoring case and surrounding spaces, and null for a mere prefix.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prironor.CustomControls.MTControl;
using Xunit;

namespace Prironor.Tests.CustomControls
{
    public class AutoCompleteTests
    {
        private class Contract
        {
            public string Code { get; set; }
        }

        /// <summary>
        /// Two codes share the prefix IF and one starts with IH, so a prefix filter visibly drops
        /// an item.
        /// </summary>
        private static readonly List<Contract> Codes = new List<Contract>
        {
            new Contract { Code = "IF2406" }, new Contract { Code = "IF2407" }, new Contract { Code = "IH2406" },
        };

        /// <summary>Suggests the codes that start with the typed text.</summary>
        private class PrefixProvider : IComboSuggestionProvider, ISuggestionProvider
        {
            /// <summary>
            /// StartsWith here is case-sensitive, so "IF" yields the two IF codes and excludes
            /// IH2406.
            /// </summary>
            public IEnumerable GetSuggestions(string filter) { return Codes.Where(c => c.Code.StartsWith(filter)).ToList(); }
            /// <summary>
            /// Returns the list instance itself, which lets Assert.Same show that ItemsFor passes
            /// the full collection through.
            /// </summary>
            public IEnumerable GetFullCollection() { return Codes; }
        }

        [Fact]
        public void ComboOffersAllCodesUntilTextIsTyped()
        {
            var provider = new PrefixProvider();
            // The casts pick which interface ItemsFor works through, since PrefixProvider
            // implements both and each behaves differently on empty text.
            Assert.Same(Codes, AutoCompleteSource.ItemsFor("", (IComboSuggestionProvider)provider));
            Assert.Equal(new[] { "IF2406", "IF2407" },
                AutoCompleteSource.ItemsFor("IF", (IComboSuggestionProvider)provider).Cast<Contract>().Select(c => c.Code));
        }

        [Fact]
        public void TextBoxOffersNothingForEmptyText()
        {
            Assert.Null(AutoCompleteSource.ItemsFor("", (ISuggestionProvider)new PrefixProvider()));
        }

        [Fact]
        public void TypedCodeSelectsOnlyTheContractItNamesInFull()
        {
            // The order buttons refuse text that selects no contract: a full code (any case) selects it, a prefix does not.
            Assert.Same(Codes[1], AutoCompleteSource.FindExact(Codes, "if2407 ", "Code"));
            Assert.Null(AutoCompleteSource.FindExact(Codes, "IF24", "Code"));
        }
    }
}
