/*
 * Command-line demonstration that reads a longitude and latitude in decimal degrees, plus an
 * optional meridian name, and builds one processor for that meridian. It then prints the chosen
 * axis meridian, the plain projection, the zone-prefixed projection and the inverse of the
 * prefixed result.
 */
using System;
using System.Globalization;
using Navigator.Brivetia.Library.Calculator;

namespace Navigator.Brivetia.Library.Calculator.Example
{
    /// <summary>
    /// Usage: longitude latitude [AxisMeridian name], in decimal degrees.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Invariant culture makes '.' the decimal separator on any machine locale. Fewer than
            // two arguments throw before anything is printed.
            decimal theLongitude = decimal.Parse(args[0], CultureInfo.InvariantCulture);
            decimal theLatitude = decimal.Parse(args[1], CultureInfo.InvariantCulture);
            // With no third argument the processor uses Any, so the axis comes from the
            // longitude's own zone.
            AxisMeridian theMeridian = args.Length > 2 ? Enum.Parse<AxisMeridian>(args[2]) : AxisMeridian.Any;

            CoordinateProcessor theProcessor = new CoordinateProcessor(theMeridian);
            AngularPoint theAngular = new AngularPoint(theLongitude, theLatitude);

            Console.WriteLine(FormattableString.Invariant($"axis meridian: {theProcessor.GetBaseMeridian(theLongitude)}"));
            PlainPoint thePlain = theProcessor.AngularToPlain(theAngular);
            Console.WriteLine(FormattableString.Invariant($"AngularToPlain: X = {thePlain.X}, Y = {thePlain.Y}"));
            PlainPoint theGost = theProcessor.AngularToPlainGOST(theAngular);
            Console.WriteLine(FormattableString.Invariant($"AngularToPlainGOST: X = {theGost.X}, Y = {theGost.Y}"));
            AngularPoint theBack = theProcessor.PlainToAngular(theGost);
            Console.WriteLine(FormattableString.Invariant($"PlainToAngular: longitude = {theBack.Longitude}, latitude = {theBack.Latitude}"));
        }
    }
}
