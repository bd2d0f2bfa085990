using System.Runtime.CompilerServices;

// The click-price window's view model is internal; the tests reach it directly.
[assembly: InternalsVisibleTo("Prironor.Tests")]
