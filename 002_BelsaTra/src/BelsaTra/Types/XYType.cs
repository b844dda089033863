/*
 * Holds a public x/y pair of doubles. intX and intY round a coordinate to the nearest int, with
 * ties going to the even number, so 2.5 gives 2.
 */
using System;

namespace BelsaTra.Types
{
    public class XYType
    {
        public XYType( double x, double y )
        {
            this.x = x;
            this.y = y;
        }

        public int intX()
        {
            return Convert.ToInt32( x );
        }

        public int intY()
        {
            return Convert.ToInt32( y );
        }

        public double x = 0;
        public double y = 0;
    }
}
