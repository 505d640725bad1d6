namespace QuareDor.Api {
	using System;

	public class JulianDay {

		/// <summary>
		/// return JulianDay preferably for sorting operations
		/// </summary>
		/// <returns>The julian day.</returns>
		/// <param name="date">Date.</param>
		public double getJulianDay(DateTime date)
		{
			// OLE dates count days from 30 Dec 1899 at midnight, which is Julian Day 2415018.5.
			return date.ToOADate() + 2415018.5;
		}
	}
}
