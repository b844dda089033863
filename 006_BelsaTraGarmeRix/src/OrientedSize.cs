/*
 * Stores a size as an extent along an orientation (Direct) and an extent across it (Indirect).
 * Width and Height map onto those two fields by the orientation, which is fixed at construction.
 * Layout code can therefore work in direct and indirect terms and read back real width and height.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelsaTra.GarmeRix {
    internal struct OrientedSize {
        private Orientation _orientation;
        /// <summary>
        /// The extent along the orientation: the width when horizontal and the height when
        /// vertical.
        /// </summary>
        private double _direct;
        private double _indirect;

        public Orientation Orientation {
            get {return _orientation;}
        }

        public double Direct {
            get {return _direct;}
            set {_direct = value;}
        }

        public double Indirect {
            get {return _indirect;}
            set {_indirect = value;}
        }

        /// <summary>
        /// Horizontal maps Width to _direct, and vertical maps it to _indirect. For example, a
        /// vertical size built with width 10 and height 20 has Direct 20 and Indirect 10.
        /// </summary>
        public double Width {
            get {return _orientation == Orientation.Horizontal ? _direct : _indirect;}
            set {
                if(_orientation == Orientation.Horizontal)
                    _direct = value;
                else
                    _indirect = value;
            }
        }

        public double Height {
            get {return _orientation == Orientation.Horizontal ? _indirect : _direct;}
            set {
                if(_orientation == Orientation.Horizontal)
                    _indirect = value;
                else
                    _direct = value;
            }
        }

        public OrientedSize(Orientation orientation)
        : this(orientation, 0, 0) {}

        /// <summary>
        /// The fields must be assigned before the Width and Height setters run, because a struct
        /// constructor cannot use its own properties until every field is definitely assigned.
        /// </summary>
        public OrientedSize(Orientation orientation, double width, double height) {
            _orientation = orientation;
            _direct = 0.0;
            _indirect = 0.0;
            Width = width;
            Height = height;
        }
    }
}
