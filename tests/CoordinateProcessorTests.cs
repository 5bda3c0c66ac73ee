/*
 * Checks the coordinate processor against fixed reference figures: projection in a point's own
 * zone and on fixed axis meridians, null handling, the zone-prefixed form and its inverse, axis
 * selection, and conversion of the integer angle unit. Each case builds a fresh processor, so no
 * state carries between cases.
 */
using Xunit;

namespace Navigator.Brivetia.Library.Calculator.Tests
{
    /// <summary>
    /// Reference figures: Transverse Mercator on the Krasovsky ellipsoid, scale 1 (PROJ's cs2cs).
    /// </summary>
    public class CoordinateProcessorTests
    {
        private const double theMetres = 0.001;
        private const double theDegrees = 1e-7;

        private static void AssertPlain(double theX, double theY, PlainPoint thePlain)
        {
            Assert.Equal(theX, (double)thePlain.X, theMetres);
            Assert.Equal(theY, (double)thePlain.Y, theMetres);
        }

        /// <summary>
        /// On the own-zone axis, X is near 500000. For example, 52.3 lies east of axis 51 and gives
        /// 584838, while 50.5 lies west of it and gives 468002.
        /// </summary>
        [Theory]
        [InlineData(52.3, 54.2, 584838.4756, 6009063.4461)]
        [InlineData(50.5, 55.0, 468002.5425, 6097451.5589)]
        public void AngularToPlainOnOwnZoneRestoresTheSideOnTheEasting(double theLongitude, double theLatitude, double theX, double theY)
        {
            AssertPlain(theX, theY, new CoordinateProcessor().AngularToPlain(new AngularPoint(theLongitude, theLatitude)));
        }

        [Fact]
        public void AngularToPlainGivesNullForNull()
        {
            Assert.Null(new CoordinateProcessor().AngularToPlain(null));
        }

        /// <summary>
        /// A fixed meridian applies even far outside its zone. 55.1 is 7.9 degrees west of 63, so X
        /// turns negative, and 60.6 is 9.6 degrees east of 51, which puts X past one million.
        /// </summary>
        [Theory]
        [InlineData(AxisMeridian.Orenburg, 60.6, 56.84, 1084813.7242, 6343375.6569)]
        [InlineData(AxisMeridian.Ekaterinburg, 55.1, 53.0, -29926.1687, 5903980.5217)]
        [InlineData(AxisMeridian.Ufa, 49.9, 51.7, 9418.0990, 5753973.2529)]
        [InlineData(AxisMeridian.Saratov, 48.0, 52.0, 706014.7503, 5767696.5778)]
        public void AngularToPlainOnFixedMeridian(AxisMeridian theMeridian, double theLongitude, double theLatitude, double theX, double theY)
        {
            AssertPlain(theX, theY, new CoordinateProcessor(theMeridian).AngularToPlain(new AngularPoint(theLongitude, theLatitude)));
        }

        [Fact]
        public void AngularToPlainGOSTPrefixesTheZone()
        {
            // This is the same point as the second own-zone row. 50.5 lies in zone 9 (axis 51), so
            // X gains 9000000.
            AssertPlain(9468002.5425, 6097451.5589, new CoordinateProcessor().AngularToPlainGOST(new AngularPoint(50.5, 55.0)));
        }

        [Fact]
        public void PlainToAngularReversesTheGOSTForm()
        {
            // The leading 9 selects zone 9 and axis 51, and the remainder is the first own-zone
            // row, so the result must be 52.3, 54.2.
            AngularPoint theAngular = new CoordinateProcessor().PlainToAngular(new PlainPoint(9584838.4756M, 6009063.4461M));

            Assert.Equal(52.3, (double)theAngular.Longitude, theDegrees);
            Assert.Equal(54.2, (double)theAngular.Latitude, theDegrees);
        }

        [Theory]
        [InlineData(AxisMeridian.Any, 51)]
        [InlineData(AxisMeridian.Ekaterinburg, 63)]
        [InlineData(AxisMeridian.Ufa, 57)]
        [InlineData(AxisMeridian.Orenburg, 51)]
        [InlineData(AxisMeridian.Saratov, 45)]
        public void GetBaseMeridianFollowsTheProcessorMeridian(AxisMeridian theMeridian, int theExpected)
        {
            Assert.Equal(theExpected, new CoordinateProcessor(theMeridian).GetBaseMeridian(50.5M));
        }

        [Fact]
        public void CalcBaseMeridianFindsTheZoneAxis()
        {
            // Zones are six degrees wide with axes at 3 plus a multiple of 6. The border value
            // 54.0 goes to the eastern zone, while 53.99 stays in the zone with axis 51.
            Assert.Equal(63M, CoordinateProcessor.CalcBaseMeridian(61.2M));
            Assert.Equal(57M, CoordinateProcessor.CalcBaseMeridian(54.0M));
            Assert.Equal(51, CoordinateProcessor.CalcBaseMeridianInt(53.99M));
        }

        [Fact]
        public void FromDUToGratuateDividesBy36000()
        {
            // 1818000 / 36000 = 50.5, checked through both the integer and the decimal argument.
            Assert.Equal(50.5M, CoordinateProcessor.FromDUToGratuate(1818000));
            Assert.Equal(50.5M, CoordinateProcessor.FromDUToGratuate(1818000M));
        }
    }
}
