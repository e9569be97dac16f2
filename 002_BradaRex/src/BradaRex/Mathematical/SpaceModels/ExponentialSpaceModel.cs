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
		/// 2 ^ (Max - Min) - 1
		/// </summary>
		public override double SpaceRange
		{
			get
			{
				return Math.Pow(2, Maximum - Minimum) - 1;
			}
		}

		public override double GetValueInSpace(double value, double range)
		{
			return (Math.Pow(2, value - Minimum) - 1) / SpaceRange * range;
		}

		public override double AskValueBySpace(double space, double range)
		{
			return Math.Log(space / range * SpaceRange + 1, 2) + Minimum;
		}
	}
}
