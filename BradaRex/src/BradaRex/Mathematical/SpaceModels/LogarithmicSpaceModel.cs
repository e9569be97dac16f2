using System;

namespace BradaRex.Mathematical.SpaceModels
{
	public class LogarithmicSpaceModel : SpaceModel
	{
		public LogarithmicSpaceModel() : base() {
		}
		
		/// <summary>
		/// Constructor with initial value.
		/// </summary>
		/// <param name="mininum">Lower limit.</param>
		/// <param name="maxinum">Upper limit.</param>
		public LogarithmicSpaceModel(double mininum, double maxinum) : base(mininum, maxinum) {
		}
		
		/// <summary>
		/// Constructor with initial value.
		/// </summary>
		/// <param name="mininum">Lower limit.</param>
		/// <param name="maxinum">Upper limit.</param>
		public LogarithmicSpaceModel(decimal mininum, decimal maxinum) : base((double)mininum, (double)maxinum) {
		}

		/// <summary>
		/// Get space range.<br />
		/// Log (Max - Min + 1) as 2
		/// </summary>
		public override double SpaceRange {
			get {
				// Adding 1 maps Minimum to log2(1) = 0. For example, Min 0 and Max 7 give log2(8)
				// = 3. When Max equals Min the result is 0, so the divisions below give infinity
				// or NaN.
				return Math.Log(this.Maximum - this.Minimum + 1, 2);
			}
		}
		
		/// <summary>
		/// Get value in space.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="range">Value range.</param>
		/// <returns>Value in space.</returns>
		public override double GetValueInSpace(double value, double range) {
			// The result runs from 0 to range as value goes from Min to Max. With Min 0, Max 7 and
			// range 100, value 3 gives log2(4)/3*100 ≈ 66.7.
			return Math.Log(value - this.Minimum + 1, 2) / this.SpaceRange * range;
		}

		/// <summary>
		/// Ask for the value by a space with range of value.
		/// </summary>
		/// <param name="space">Space</param>
		/// <param name="range">Range of value.</param>
		/// <returns>Value in the range.</returns>
		public override double AskValueBySpace(double space,double range) {
			// This inverts GetValueInSpace: space 66.7 of 100 gives 2^2 + 0 - 1 = 3.
			return Math.Pow(2, space / range * this.SpaceRange) + this.Minimum - 1;
		}
	}
}
