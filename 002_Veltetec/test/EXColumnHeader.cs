using System.Windows.Forms;

namespace test
{
    public class EXColumnHeader : ColumnHeader
    {
    }
}
