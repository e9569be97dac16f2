/*
 * Maps values between Minimum and Maximum onto a span on a square-root scale, and AskValueBySpace
 * inverts GetValueInSpace.
 */
using System;

namespace BradaRex.Mathematical.SpaceModels
{
	public class SquareRootSpaceModel : SpaceModel
	{
		public SquareRootSpaceModel() : base() { }

		public SquareRootSpaceModel(double mininum, double maxinum) : base(mininum, maxinum) { }

		public SquareRootSpaceModel(decimal mininum, decimal maxinum) : base((double)mininum, (double)maxinum) { }

		public override double SpaceRange
		{
			get
			{
				return Math.Sqrt(Maximum - Minimum);
			}
		}

		public override double GetValueInSpace(double value, double range)
		{
			// With Minimum 0, Maximum 100 and range 200, value 25 gives 5 / 10 * 200 = 100.
			return Math.Sqrt(value - Minimum) / SpaceRange * range;
		}

		public override double AskValueBySpace(double space, double range)
		{
			return Math.Pow(space / range * SpaceRange, 2) + Minimum;
		}
	}
}
