using SkiaSharp;
using Neodynamic.SDK.Printing;

namespace Neodynamic.SDK.Printing
{
    public partial class TableColumn
    {
    }
}
namespace Neodynamic.SDK.Printing
{
    public partial class TableRow
    {
    }
}
