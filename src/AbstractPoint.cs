namespace Navigator.Brivetia.Library.Calculator
{
	/// <summary>
	/// Summary description for AbstractPoint.
	/// </summary>
	public class AbstractPoint
	{

		/// <summary>
		/// Both coordinates live here so that the planar and angular subclasses can map their own
		/// named properties onto the same pair of fields.
		/// </summary>
		protected decimal __x, __y;

		public AbstractPoint()
		{
			__x = 0;
			__y = 0;
		}

		public AbstractPoint(decimal x, decimal y)
		{
			__x = x;
			__y = y;
		}
	}
}
