/*
 * Contract for a collection view that attaches and detaches Selector controls.
 */
using System.Windows.Controls.Primitives;

namespace BelsaTra.Utils.GUI
{
    public interface IMultiSelectCollectionView
    {
        void AddControl( Selector selector );
        void RemoveControl( Selector selector );
    }
}
