using System;

namespace BradaRex.Mathematical.SpaceModels
{
	/// <summary>
	/// Maps values onto an exponential scale, the inverse of LogarithmicSpaceModel: equal steps in
	/// value cover growing steps in space.
	/// </summary>
	public class ExponentialSpaceModel : SpaceModel
	{
		public ExponentialSpaceModel() : base() { }

		public ExponentialSpaceModel(double mininum, double maxinum) : base(mininum, maxinum) { }

		public ExponentialSpaceModel(decimal mininum, decimal maxinum) : base((double)mininum, (double)maxinum) { }

		/// <summary>
		/// Max - Min
		/// </summary>
		public override double SpaceRange
		{
			get
			{
				return Maximum - Minimum;
			}
		}

		/// <summary>
		/// ((Max - Min + 1) ^ ((value - Min) / (Max - Min)) - 1) / (Max - Min) * range: the mirror of
		/// the logarithmic curve over the same range.
		/// </summary>
		public override double GetValueInSpace(double value, double range)
		{
			return (Math.Pow(SpaceRange + 1, (value - Minimum) / SpaceRange) - 1) / SpaceRange * range;
		}

		public override double AskValueBySpace(double space, double range)
		{
			return Math.Log(space / range * SpaceRange + 1, SpaceRange + 1) * SpaceRange + Minimum;
		}
	}
}
