/*
 * Converts between geographic degrees and planar coordinates using series expansions, with two
 * forward conversions and one inverse. AngularToPlain measures longitude from the axis chosen by
 * the AxisMeridian given at construction, through GetL11, and adds a fixed 500000 to the easting.
 * AngularToPlainGOST and PlainToAngular ignore that setting and work in 6-degree zones, where the
 * zone number is written as, or read from, the leading digits of the easting. The private helpers
 * cast through double for trigonometry and return decimal. The static helpers compute zone axis
 * meridians and divide values by 36000.
 */
using System;


namespace Navigator.Brivetia.Library.Calculator
{
    /// <summary>
    /// Any selects the 6-degree zone whose axis is 3 + 6k degrees. Each named value fixes one axis
    /// meridian in GetL11 and GetBaseMeridian: Ekaterinburg 63, Ufa 57, Orenburg 51, Saratov 45.
    /// </summary>
    public enum AxisMeridian
    {
        Any = 0,
        Ekaterinburg = 1,
        Ufa = 2,
        Orenburg = 3,
        Saratov = 4
    }

    /// <summary>
	/// Summary description for CoordinateProcessor.
	/// </summary>
	public class CoordinateProcessor : Object
	{
        /// <summary>
        /// Read only by GetL11 and GetBaseMeridian, so it changes AngularToPlain but not
        /// AngularToPlainGOST or PlainToAngular.
        /// </summary>
        protected AxisMeridian __Meridian;

        public CoordinateProcessor()
            : base()
        {
            __Meridian = AxisMeridian.Any;
        }

        public CoordinateProcessor(AxisMeridian theBaseMeridian)
            : base()
        {
            __Meridian = theBaseMeridian;
        }


        /* Это преобразование доли угла в градусы */
        private decimal ToGraduate(decimal p)
        {
            // Radians to degrees, the inverse of ToRadian; both use PI cast from double, so they
            // carry the same rounding.
            return ((p * 180)/(decimal)Math.PI);
        }

        /* Это унарный минус */
        private decimal Negate(decimal p)
        {
            // Subtracts from zero; PlainToAngular uses it to put the minus sign on b3².
            return (0 - p);
        }

        private decimal Cos(decimal p)
        {
            return (decimal)Math.Cos((double)p);
        }
        private decimal Power2(decimal p)
        {
            return p * p;
        }
        private decimal Power4(decimal p)
        {
            // Squares once and then squares the result, so the fourth power costs two
            // multiplications.
            decimal a = p * p;
            return a * a;
        }

        private decimal Power6(decimal p)
        {
            return Power2(p) * Power4(p);
        }


        /// <summary>
        /// Sine of twice the angle, the sin 2B factor used in the series.
        /// </summary>
        private decimal Sin2(decimal beta)
        {
            return Sin(beta + beta);
        }

        private decimal Sin(decimal p)
        {
            return (decimal)Math.Sin((double)p);
        }

		public PlainPoint AngularToPlain(AngularPoint theAngular)
		{
			if (theAngular == null) return null;

			PlainPoint theResult = new PlainPoint();

            Boolean theWest = false;

            decimal theBeta = ToRadian(theAngular.Latitude);
            // GetL11 returns the absolute distance in degrees from the axis meridian and sets
            // theWest when the point lies west of it, so every series term below works with a
            // non-negative offset.
            decimal theL = ToRadian(GetL11(theAngular.Longitude, ref theWest));
            decimal theL2 = (theL * theL);

            // Math.Sin works on double, so the decimal result keeps only double precision.
            decimal ekv1 = (decimal)Math.Sin((double)theBeta);
            decimal ekv2 = ekv1 * ekv1;
            decimal ekvc1 = (decimal)Math.Cos((double)theBeta);
            decimal ekvd1 = ekvc1 * ekvc1; /* квадрат косинуса широты */


            // ekvN and the ekvl* values are polynomials in sin² or cos² of the latitude, written
            // in nested Horner form; they become the coefficients of the powers of theL2 below.
            decimal ekvN = (((0.605M * ekv2 + 107.155M) * ekv2 + 21346.142M) * ekv2 + 6378245);

            decimal ekvl11 = ((0.7032M * ekvd1 - 135.3277M) * ekvd1 + 32140.4046M);

            decimal ekvl31 = (((0.000007M * ekvd1 + 0.0025269M) * ekvd1 + 0.25M) * ekvd1 - 0.0416667M);

            decimal ekvl33 = ((0.00562M * ekvd1 + 0.16358M) * ekvd1 - 0.08333M) * ekvd1 + 0.00139M;
            decimal ekvl32 = ((0.125M * ekvd1 - 0.104M) * ekvd1 + 0.014M) * ekvd1;
            decimal ekvl35 = (0.00112309M * ekvd1 + 0.33333333M) * ekvd1 - 0.16666667M;

            decimal ekvl34 = ((0.00404M * ekvd1 + 0.196743M) * ekvd1 - 0.166667M) * ekvd1 + 0.008333M;

            decimal ekvl36 = (0.1429M * ekvd1 - 0.1667M) * ekvd1 + 0.0361M;

            // The last step of ekvl36 is done separately: it multiplies by cos² once more and
            // subtracts 0.0002.
            ekvl36 = ekvl36 * ekvd1 - 0.0002M;

            // Northing: the nested series in theL2 is scaled by ekvN, ekvl11 is subtracted, and
            // the result is multiplied by sin·cos of the latitude; the next line adds the term
            // that is linear in latitude.
            theResult.X = ((((ekvl32 * theL2 + ekvl33) * theL2 + ekvl31) * theL2 + 0.5M) * theL2 * ekvN - ekvl11) * ekv1 * ekvc1;
            theResult.X = 6367558.497M * theBeta + theResult.X;
            // Easting from the axis: one factor of theL times a series in theL2.
            theResult.Y = (((ekvl36 * theL2 + ekvl34) * theL2 + ekvl35) * theL2 + 1) * theL * ekvN * ekvc1;

            // Must run before the 500000 shift, because negating afterwards would mirror the whole
            // value around zero. Example: an offset 1000 west becomes −1000, and the shift then
            // gives 499000.
            if (theWest == true) theResult.Y = 0 - theResult.Y; /* сначала Y */

			// theResult holds northing in X and easting in Y; the returned point swaps them, so X
			// is the shifted easting and Y is the northing.
			return new PlainPoint(theResult.Y + 500000, theResult.X);
		}

		public PlainPoint AngularToPlainGOST(AngularPoint theAngular)
		{
			if (theAngular == null) return null;

            decimal B = ToRadian(theAngular.Latitude);



            // Zone number from 6-degree bands. Example: longitude 50 gives Truncate(56 / 6) = 9
            // and an axis of 3 + 6·8 = 51, so L is −1 degree in radians. A negative L is used as
            // it stands, because x uses only L² and y is odd in L.
            int ZoneNumber = (int)Math.Truncate((theAngular.Longitude + 6) / 6);
            decimal L = ToRadian(theAngular.Longitude - (3 + 6 * (ZoneNumber - 1)));
          
            decimal L2 = Power2(L);

            // b2 is sin B; the series use its even powers up to the sixth.
            decimal b2 = Sin(B);
            decimal b2_2 = Power2(b2);
            decimal b2_4 = Power4(b2);
            decimal b2_6 = Power6(b2);

            System.Console.WriteLine(String.Format("el = {0}", L));

            // Northing: a term linear in B, minus sin 2B times a nested series in L², where each
            // level has its own polynomial in sin²B.
            decimal x = 6367558.4968M * B - Sin2(B) * (16002.8900M + 66.9607M * b2_2 + 0.3515M * b2_4 -
                    L2 * (1594561.25M + 5336.535M * b2_2 + 26.790M * b2_4 + 0.149M * b2_6 +
                    L2 * (672483.4M - 811219.9M * b2_2 + 5420.0M * b2_4 - 10.6M * b2_6 +
                    L2 * (278194M - 830174M * b2_2 + 572434M * b2_4 - 16010M * b2_6 +
                    L2 * (109500M - 574700M * b2_2 + 863700M * b2_4 - 398600M * b2_6))))); 

            // Easting: (5 + 10·zone)·100000 puts the zone number in front of a 500000 shift, so
            // zone 9 gives 9500000. It then adds L·cos B times a nested series in L².
            decimal y = (5 + 10 * ZoneNumber) * 1E5M + L * Cos(B) * (6378245M + 21346.1415M * b2_2 + 107.1590M * b2_4 + 0.5977M * b2_6 +
                    L2 * (1070204.16M - 2136826.66M * b2_2 + 17.98M * b2_4 - 11.99M * b2_6 +
                    L2 * (270806M - 1523417M * b2_2 + 1327645M * b2_4 - 21701M * b2_6 +
                    L2 * (79690M - 866190M * b2_2 + 1730360M * b2_4 - 945460M * b2_6))));
			
            // Same layout as AngularToPlain: X is the easting with the zone prefix and Y is the
            // northing.
            return new PlainPoint(y, x);
		}

		/// <summary>
		/// Inverse of AngularToPlainGOST: reads X as the easting with its zone prefix and Y as the
		/// northing, and returns degrees.
		/// </summary>
		public AngularPoint PlainToAngular(PlainPoint thePlain)
		{
            // Составим обратное уравнение
            // Первый вклад ограничим и дополним до требуемого значения
            // Но сначала всё это и вычислим!
            decimal y = thePlain.Y;
           
            decimal x = thePlain.X;
            decimal ZoneNumber = Decimal.Truncate(x * 0.000001M);
            // For example, x = 9512345 gives ZoneNumber = 9 and bx = 95, so the 9500000 prefix is removed
            // below.
            decimal bx = 10 * ZoneNumber + 5;

            // First latitude estimate: the northing divided by the same linear coefficient
            // AngularToPlainGOST applies to B. go1 then adds a sin 2B correction to give beta.
            decimal B = y / 6367558.4968M;

            decimal b2 = Sin(B);
            decimal go1 = (Sin2(B) * (0.00252588685M - 0.00001491860M * Power2(b2) + 0.00000011904M * Power4(b2)));
            decimal beta = B + go1;

            // b3 is the easting offset from the zone's 500000 line, divided by 6378245·cos(beta).
            decimal b3 = (x - bx * 100000) / (6378245M * Cos(beta));


            decimal sinBeta = Sin(beta);

            decimal ls_2 = Power2(sinBeta);
            decimal ls_4 = Power4(sinBeta);
            decimal ls_6 = Power6(sinBeta);

            decimal b3_p2 = Power2(b3);

            decimal rez = 0;

            decimal ls2 = 0;

            // go is the longitude offset from the axis in radians, a nested series in b3² with a
            // sin(beta) polynomial at each level.
            decimal go = b3 * (1 - 0.0033467108M * ls_2 - 0.0000056002M * ls_4 - 0.0000000187M * ls_6 - b3_p2 * (0.16778975M + 0.16273586M * ls_2 - 0.00052490M * ls_4 - 0.00000846M * ls_6 - b3_p2 * (0.0420025M + 0.1487407M * ls_2 + 0.0059420M * ls_4 - 0.0000150M * ls_6 - b3_p2 * (0.01225M + 0.09477M * ls_2 + 0.03282M * ls_4 - 0.00034M * ls_6 - b3_p2 * (0.0038M + 0.0524M * ls_2 + 0.0482M * ls_4 + 0.0032M * ls_6)))));


            // The zone's axis meridian, 6·(ZoneNumber − 0.5) degrees, plus the series offset gives the
            // longitude. For ZoneNumber = 9 that meridian is 51.
            decimal L = ToRadian(6 * (ZoneNumber - 0.5M)) + go;
            
            /* а то, что выше - приближенные вычисления - первый проход и нужно преиметь неточность */
            for (int i = 1; i < 2; i++)
            {

                /* Аналитические формулы */
                rez = Negate(b3_p2) * Sin2(beta) * (0.251684631M - 0.003369263M * ls_2 + 0.000011276M * ls_4
                     - b3_p2 * (0.10500614M - 0.04559916M * ls_2 + 0.00228901M * ls_4 - 0.00002987M * ls_6
                     - b3_p2 * (0.042858M - 0.025318M * ls_2 + 0.014346M * ls_4 - 0.001264M * ls_6
                     - b3_p2 * (0.01672M - 0.00630M * ls_2 + 0.01188M * ls_4 - 0.00328M * ls_6))));

                // The loop body runs once (i = 1 only). rez is a correction proportional to
                // −b3²·sin 2beta, and ls2 = beta + rez becomes the returned latitude. L was
                // computed before the loop, so the loop does not change it.
                ls2 = beta + rez;

                /* Теперь требуется вычислить новое */

                beta = ls2;
                
                b3 = (x - bx * 100000) / 6378245M * Cos(beta);
                sinBeta = Sin(beta);

                ls_2 = Power2(sinBeta);
                ls_4 = Power4(sinBeta);
                ls_6 = Power6(sinBeta);

                b3_p2 = Power2(b3);
            }
            

            AngularPoint retV = new AngularPoint();

            // Both results are converted from radians to degrees.
            retV.Latitude = ToGraduate(ls2);

            retV.Longitude = ToGraduate(L);

			return retV;
		}

        /* По долготе определить с учётом Меридиана */
        protected decimal GetL11(decimal Longitude, ref Boolean theWest)
        {
            decimal retV = 0;

            // Named meridians subtract a fixed axis; Any subtracts the 6-degree zone axis, using
            // the same formula as CalcBaseMeridian.
            switch (__Meridian)
            {
                case AxisMeridian.Ekaterinburg:
                    retV = Longitude - 63;
                    break;
                case AxisMeridian.Orenburg:
                    retV = Longitude - 51;
                    break;
                case AxisMeridian.Saratov:
                    retV = Longitude - 45;
                    break;
                case AxisMeridian.Ufa:
                    retV = Longitude - 57;
                    break;
                default:
                    retV = Longitude - (3 + 6*(Decimal.Truncate(((6+Longitude)/6) -1)));
                    break;
            }

            // A negative offset means the point is west of the axis: the flag is set and the
            // magnitude is returned. Example: Ekaterinburg with longitude 60 gives −3, so theWest
            // becomes true and 3 is returned. theWest is assigned on both branches, so its value
            // on entry is ignored.
            if (retV.CompareTo(0) < 0)
            {
                theWest = true;
                retV = Math.Abs(retV);
            }
            else theWest = false;

            return retV;
        }

        public decimal GetBaseMeridian(decimal Longitude)
        {
            decimal retV = 0;

            // Returns the same axis that GetL11 subtracts, so Longitude minus this value equals
            // GetL11's offset before the sign is removed.
            switch (__Meridian)
            {
                case AxisMeridian.Ekaterinburg:
                    retV = 63;
                    break;
                case AxisMeridian.Orenburg:
                    retV = 51;
                    break;
                case AxisMeridian.Saratov:
                    retV = 45;
                    break;
                case AxisMeridian.Ufa:
                    retV = 57;
                    break;
                default:
                    retV = 3 + 6 * (Decimal.Truncate(((6 + Longitude) / 6) - 1));
                    break;
            }

            return retV;
        }

        public static decimal CalcBaseMeridian(decimal Longitude)
        {
            // Decimal.Truncate rounds toward zero. Example: 50 gives 56/6 − 1 = 8.33, truncated to
            // 8, so the axis is 3 + 48 = 51.
            return 3 + 6 * (Decimal.Truncate(((6 + Longitude) / 6) - 1));
        }

        /* Вычислить базовый меридиан без дробной части */
        public static int CalcBaseMeridianInt(decimal Longitude)
        {
            // Same arithmetic as CalcBaseMeridian, but the truncated quotient is cast to int, so
            // the result is an int.
            return 3 + 6 * ((int)(Decimal.Truncate(((6 + Longitude) / 6) - 1)));
        }


        protected decimal ToRadian(decimal v)
		{
			// Degrees to radians; every angle goes through this before the series are evaluated.
			return (v*(decimal)Math.PI/180);
		}

		public static decimal FromDUToGratuate(int theDU)
		{
			// Divides by 36000, so 1800000 gives 50; casting to decimal first prevents integer
			// division.
			return (decimal)theDU/36000;
		}

		public static decimal FromDUToGratuate(decimal theDU)
		{
			// Decimal overload of the same division by 36000.
			return theDU/new decimal(36000);
		}
	}
}
