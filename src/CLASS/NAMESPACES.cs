// Namespaces of the program that its files import and that hold nothing the first commit uses.
namespace TRANSPORTMANAGEMENTSOFTWARE.HELPER_CLASS { }
namespace TRANSPORTMANAGEMENTSOFTWARE.Resources { }
namespace TRANSPORTMANAGEMENTSOFTWARE.UTILITIES { }
namespace TRANSPORTMANAGEMENTSOFTWARE.QUERYFILES { }
namespace TripleDESCryptoHelper { }
namespace AutoCompleteTextBoxSample.Autocomplete { }

namespace TRANSPORTMANAGEMENTSOFTWARE
{
    public static class QueryCollection { }
}
