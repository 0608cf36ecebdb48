// Stand-in for the Office Word primary interop assembly (Microsoft.Office.Interop.Word), which is
// not to be had here: only the WdSaveFormat values the code names, with Word's numbers.
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatPDF = 17
    }
}
