// Stand-in for the DGVPrinterHelper library (DataGridView printing), which is not served here:
// only the type that a using alias names. The program calls none of its members.
namespace DGVPrinterHelper
{
    public class DGVPrinter
    {
    }
}
