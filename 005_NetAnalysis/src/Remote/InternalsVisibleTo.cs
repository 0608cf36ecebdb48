// RemoteData is internal; the tests call it as the pages and the drawing software do.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("NetAnalysis.Tests")]
