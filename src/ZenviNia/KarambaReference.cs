/*
 * Declares five ordered values, Latest first and None last.
 */
using System.Windows.Forms;

namespace ZenviNia
{
    internal enum KarambaReference
    {
        Latest,
        Penultimate,
        Antepenultimate,
        Preantepenultimate,
        None
    };
}
