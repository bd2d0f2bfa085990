using System.Runtime.CompilerServices;

// The calculation adapter is internal; the tests reach it directly.
[assembly: InternalsVisibleTo("Prironor.Tests")]
