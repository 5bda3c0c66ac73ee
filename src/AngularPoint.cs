/*
 * Holds a geographic position for CoordinateProcessor in degrees, storing Longitude in the base x
 * field and Latitude in the base y field.
 */
namespace Navigator.Brivetia.Library.Calculator
{
	/// <summary>
	/// Summary description for AngularPoint.
	/// </summary>
	public class AngularPoint : AbstractPoint
	{

		public decimal Longitude
		{
			get { return __x; }
			set { __x = value; }
		}

		public decimal Latitude
		{
			get { return __y; }
			set { __y = value; }
		}

		public AngularPoint() : base()
		{}

		public AngularPoint(decimal l, decimal b) : base(l, b)
		{}

		public AngularPoint(double l, double b): this((decimal)l, (decimal)b)
		{}
	}
}
