/*
 * Declares an empty class whose name differs from ListViewExljt only in letter case.
 */
namespace Veltetec
{
    class listViewExljt
    {
    }
}
