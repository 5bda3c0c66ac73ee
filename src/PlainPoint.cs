/*
 * Holds a planar point in the base fields; CoordinateProcessor's conversions return the easting,
 * including its added offset, in X and the northing in Y.
 */
namespace Navigator.Brivetia.Library.Calculator
{
	/// <summary>
	/// Summary description for PlainPoint.
	/// </summary>
	public class PlainPoint : AbstractPoint
	{

		public decimal X
		{
			get { return __x; }
			set { __x = value; }
		}

		public decimal Y
		{
			get { return __y; }
			set { __y = value; }
		}

		public PlainPoint() : base()
		{}

		public PlainPoint(decimal x, decimal y) : base(x, y)
		{}

		public PlainPoint(double x, double y): this((decimal)x, (decimal)y)
		{}



	}
}
