using System;
using System.Collections;
using System.Collections.Generic;

namespace Lanrolor
{   
	/// <summary>
	/// Grid point in real-unit coordinates, used as a dictionary key in MapSl and sortable via
	/// IComparable.
	/// </summary>
	public class XYPointEntity: IComparable
	{
		 double x;
		 double y;
		public XYPointEntity()
		{ }
		public double X {
			get {return x;}
			set {x = value;}
		}
		public double Y {
			get {return y;}
			set {y = value;}
		}
		public int CompareTo(object obj) {
            // CompareTo casts with "as", so a null or non-XYPointEntity argument leaves o null and
            // the first comparison throws NullReferenceException.
            XYPointEntity o = obj as XYPointEntity;
            // Orders by X first, then Y, so points sort column by column; equal X and Y give 0.
            if (X>o.X)
                return 1;
            if (X<o.X)
                return -1;
            if (Y>o.Y)
                return 1;
            if (Y<o.Y)
                return -1;
            return 0;
		}
	} // end class XYPointEntity
}
