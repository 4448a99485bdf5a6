// Stand-in for the Guna.UI2 WinForms control library, which is not served here: the
// namespaces the program imports, and Guna2TabControl, the one Guna control it uses, as a
// plain TabControl.
using System.Windows.Forms;

namespace Guna.UI2.WinForms
{
    public class Guna2TabControl : TabControl
    {
    }
}

namespace Guna.UI2.WinForms.Suite
{
}

namespace Guna.UI2.WinForms.Enums
{
}

namespace Guna.UI2.AnimatorNS
{
}

namespace Guna.UI2.Native
{
}
